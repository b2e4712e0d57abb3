/*
 * Shows a reward item's name and icon. Confirm, close and Escape all take the same path: run
 * onConfirm, call the inventory's UseBaseMoneyItems, then destroy the popup. That means the
 * callback and the inventory call run however the popup is dismissed.
 */
using UnityEngine;
using TMPro;
using System;
using Galrarel;

public class PopupRelayQuestReward : SystemPopup
{
	[Header("[PopupRelayQuestReward]")]
	public UIItemDataSlot icon;
	public TextMeshProUGUI itemName;

	public Action onConfirm;

	public static PopupRelayQuestReward ShowPopup(ItemData data)
	{
		var popup = SystemPopup.Show<PopupRelayQuestReward>("popup relay quest reward", true);
		popup.Init(data);
		return popup;
	}

	private void Init(ItemData data)
	{
		itemName.text = data.displayName;
		icon.GetIcon(data.icon);
	}

	public void OnClickConfirm()
	{
		if(onConfirm != null)
		{
			onConfirm();
		}
		Reef.user.inventory.UseBaseMoneyItems();
		Destroy(gameObject);
	}

	public void OnClickClose()
	{
		OnClickConfirm();
	}

	public override bool OnEscape ()
	{
		OnClickClose ();
		return true;
	}
}
