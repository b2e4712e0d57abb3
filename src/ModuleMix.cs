using System.Collections;
using System.Collections.Generic;
using Galrarel;
using TMPro;
using UnityEngine;

/// <summary>
/// The core fusion tab: a creation core of a hero the player already has can be fused into that
/// hero. The tab counts the selected hero's cores in the inventory.
/// </summary>
[Version("v4")]
public class ModuleMix : ModuleCharacter
{
	public PopupMemberInfo popup;
	public TextMeshProUGUI count;

	protected override void UpdateModule()
	{
		base.UpdateModule();
		if (selectedChar == null) return;
		count.text = CountCores().ToString();
	}

	public bool CanCoreMix()
	{
		return selectedChar != null && CountCores() > 0;
	}

	/// <summary>
	/// The tab's button fuses the hero's core (setRankup); the hero takes what the reply says.
	/// </summary>
	public void OnClickMix()
	{
		if (!CanCoreMix()) return;
		CoroutineRunner.Start(Mix());
	}

	IEnumerator Mix()
	{
		yield return NetworkCheck.Check();

		var req = Reef.SetRankup(selectedChar.charNo);
		yield return req;

		if (req.isError) {
			yield return SessionCheck.Check(req.errorCode);
			SystemLayer.ShowAlarm(GameString.GetString("label_error"), req.displayError);
			yield break;
		}

		if (popup != null) popup.RenewCharacter();
		selectedChar = Reef.user.characters[selectedChar.charNo];
	}

	int CountCores()
	{
		int cnt = 0;
		List<Item> cores = Reef.user.inventory.GetItems(ItemType.CORE);
		foreach (Item core in cores)
		{
			CardInfoData card = CardInfoSheet.sheet.GetItem(core.no);
			if (card != null && card.char_no == selectedChar.charNo) cnt += core.cnt;
		}
		return cnt;
	}
}
