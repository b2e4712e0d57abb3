using UnityEngine;

/// <summary>
/// The opening battle's screen: the battle screen plus the hero selector shown before the fight
/// (its frame first, its choices after the first tutorial dialog) and the closing panel that
/// grants the picked hero.
/// </summary>
[Version("v4")]
public class StartBattleUI : BattleUI
{
	public GameObject selector;
	public GameObject selectorContents;
	public StartBattleExit exitPopup;

	public override void Init()
	{
		base.Init();
		if (exitPopup != null) exitPopup.gameObject.SetActive(false);
	}

	public override void OnCharacterSelector()
	{
		selector.SetActive(true);
		selectorContents.SetActive(false);
	}

	public override void OnCharacterSelectorContents()
	{
		selectorContents.SetActive(true);
	}

	public override void OffCharacterSelector()
	{
		selector.SetActive(false);
	}

	/// <summary>
	/// A tap on one of the heroes on offer starts the fight with that hero.
	/// </summary>
	public void OnSelectCharacter(string charNo)
	{
		StartBattleManager battle = BattleManager.me as StartBattleManager;
		if (battle == null) return;
		OffCharacterSelector();
		battle.SetAllyCharacter(charNo);
	}
}
