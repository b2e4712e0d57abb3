/// <summary>
/// The battle screen as the battle managers drive it: the teams' bars, the turn, the skill names,
/// the wave and boss banners, the character selector of the first battle and the end screens.
/// </summary>
[Version("v4")]
public interface IBattleUI
{
	void Init();
	void SetActive(bool val);
	void Show(bool direction);
	void Hide(bool direction);
	void ShowMenu(bool val);
	void OnEscape();

	void SetTeamUI(BattleTeam team);
	void SetTurnPlayer(BattlePlayer player);
	void OnSkillName(string name);
	void OnStartUI();
	void OnWaveUI();
	void BossOn();
	void BossOff();
	void ShowTurnoverUI(bool val);
	void OnControlUI(bool val);
	void OnDamagedPanel();
	void OnCriticalPanel();
	void OnBattleWin();
	void OnBattleLose();

	void OnCharacterSelector();
	void OnCharacterSelectorContents();
	void OffCharacterSelector();
}
