/*
 * Shows the cost to renew an expedition, read from the refresh sheet by the lab's expedition
 * level, and calls onSuccess when the player accepts. The popup itself takes no payment.
 */
using UnityEngine;
using TMPro;
using System;

public class PopupRenewExpedition : SystemPopup 
{
	[Header("[PopupRenewExpedition]")]
	public UIPrice price;

	public Action onSuccess;
	
	public static PopupRenewExpedition ShowPopup()
	{
		PopupRenewExpedition popup = SystemPopup.Show<PopupRenewExpedition>("popup renew expedition", false);
		popup.Init();
		return popup;
	}

	private void Init()
	{
		var expeditionData = ExpeditionRefreshSheet.sheet.GetItem(Reef.user.lab.expeditionLv);
		if(expeditionData == null)
		{
			OnClickClose();
			return;
		}
		price.type = expeditionData.money_type;
		// The base cost doubles with each reset. For example, e_val 100 with resetCount 3 gives
		// 100 * 8 = 800.
		price.price = expeditionData.e_val * (int)Mathf.Pow(2, Reef.user.expedition.resetCount);
	}
	
	public void OnClickOk()
	{
		// onSuccess is called directly, so it must be assigned before the OK button is used.
		onSuccess();
		OnClickClose();
	}

	public void OnClickClose()
	{
		Destroy(gameObject);
	}

	public override bool OnEscape ()
	{
		OnClickClose ();
		return true;
	}
}
