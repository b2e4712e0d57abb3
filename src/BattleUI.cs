using System.Collections;
using Galrarel;
using TMPro;
using UnityEngine;

/// <summary>
/// The battle screen: the teams and the acting player, the control buttons (auto, speed, pause
/// menu), the banners (start, wave, boss, skill name, turnover) and the flashes when the ally is
/// hit or lands a critical. The battle managers drive it through IBattleUI.
/// </summary>
[Version("v4")]
public class BattleUI : MonoBehaviour, IBattleUI
{
	public CanvasGroup canvas;
	public GameObject menu;
	public GameObject control;
	public GameObject startBanner;
	public GameObject waveBanner;
	public GameObject bossBanner;
	public GameObject turnover;
	public GameObject damagedPanel;
	public GameObject criticalPanel;
	public GameObject skillBanner;
	public TextMeshProUGUI skillName;
	public GameObject win;
	public UIBattleLose lose;
	public float bannerTime = 1.5f;

	protected BattleTeam allyTeam;
	protected BattleTeam enemyTeam;
	protected BattlePlayer turnPlayer;

	public virtual void Init()
	{
		SetObject(startBanner, false);
		SetObject(waveBanner, false);
		SetObject(bossBanner, false);
		SetObject(turnover, false);
		SetObject(damagedPanel, false);
		SetObject(criticalPanel, false);
		SetObject(skillBanner, false);
		SetObject(win, false);
		if (lose != null) lose.SetActive(false);
	}

	public void SetActive(bool val)
	{
		gameObject.SetActive(val);
	}

	/// <summary>
	/// With direction the screen fades; without, it changes at once.
	/// </summary>
	public void Show(bool direction)
	{
		gameObject.SetActive(true);
		Fade(1f, direction);
	}

	public void Hide(bool direction)
	{
		Fade(0f, direction);
	}

	public void ShowMenu(bool val)
	{
		SetObject(menu, val);
	}

	/// <summary>
	/// The back key opens the pause menu through the battle, which has set ShowMenu already.
	/// </summary>
	public void OnEscape()
	{
		if (BattleManager.me != null) BattleManager.me.pause = true;
	}

	public void SetTeamUI(BattleTeam team)
	{
		if (team == null) return;
		if (team.isAlly) allyTeam = team;
		else enemyTeam = team;
	}

	public void SetTurnPlayer(BattlePlayer player)
	{
		turnPlayer = player;
	}

	public void OnSkillName(string name)
	{
		if (skillName != null) skillName.text = name;
		Flash(skillBanner);
	}

	public void OnStartUI()
	{
		Flash(startBanner);
	}

	public void OnWaveUI()
	{
		Flash(waveBanner);
	}

	public void BossOn()
	{
		SetObject(bossBanner, true);
	}

	public void BossOff()
	{
		SetObject(bossBanner, false);
	}

	public void ShowTurnoverUI(bool val)
	{
		SetObject(turnover, val);
	}

	public void OnControlUI(bool val)
	{
		SetObject(control, val);
	}

	public void OnDamagedPanel()
	{
		Flash(damagedPanel);
	}

	public void OnCriticalPanel()
	{
		Flash(criticalPanel);
	}

	public void OnBattleWin()
	{
		SetObject(win, true);
	}

	public void OnBattleLose()
	{
		if (lose != null) lose.SetActive(true);
	}

	public virtual void OnCharacterSelector()
	{
	}

	public virtual void OnCharacterSelectorContents()
	{
	}

	public virtual void OffCharacterSelector()
	{
	}

	void Fade(float alpha, bool direction)
	{
		if (canvas == null) return;
		LeanTween.cancel(canvas.gameObject);
		if (!direction || Time.timeScale == 0) {
			canvas.alpha = alpha;
			return;
		}
		LeanTween.alphaCanvas(canvas, alpha, 0.3f / Time.timeScale);
	}

	/// <summary>
	/// Shows a banner for bannerTime seconds.
	/// </summary>
	void Flash(GameObject banner)
	{
		if (banner == null) return;
		banner.SetActive(true);
		CoroutineRunner.Start(this, HideLater(banner));
	}

	IEnumerator HideLater(GameObject banner)
	{
		yield return new WaitForSeconds(bannerTime);
		if (banner != null) banner.SetActive(false);
	}

	static void SetObject(GameObject go, bool val)
	{
		if (go != null) go.SetActive(val);
	}
}
