using Galrarel;
using TMPro;
using UnityEngine;

/// <summary>
/// The end of the opening battle: shows the hero the player fought with, and OK claims that hero's
/// card and goes on to the lobby.
/// </summary>
[Version("v4")]
public class StartBattleExit : MonoBehaviour
{
	public TextMeshProUGUI heroName;

	bool claimed;

	public void Init(string charNo)
	{
		claimed = false;
		gameObject.SetActive(true);
		heroName.text = GameString.GetName("char", charNo);
	}

	public void OnClickOk()
	{
		if (claimed) return;
		StartBattleManager battle = BattleManager.me as StartBattleManager;
		if (battle == null) return;
		claimed = true;
		battle.GetCard();
	}
}
