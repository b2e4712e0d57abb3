using System;
using System.Collections;
using System.Collections.Generic;
using Galrarel;
using TMPro;
using UnityEngine;

/// <summary>
/// A charge shop (retry, week or special dungeon entries): it lists the shop's goods
/// (getChargeItemList). Charge buys one with money (the price is checked first; too little opens
/// the shortage notice), Use spends one the player holds; the owner does the request in onCharge
/// or onUse and closes the popup when it succeeds. Cancel runs onCancel.
/// </summary>
[Version("v4")]
public class PopupChargeShop : SystemPopup
{
	public TextMeshProUGUI title;
	public TextMeshProUGUI desc;

	List<ChargeShopItem> goods = new List<ChargeShopItem>();

	public Action<PopupChargeShop, ChargeShopItem> onCharge;
	public Action<PopupChargeShop, ChargeShopItem> onUse;
	public Action onCancel;

	bool loaded;

	public static PopupChargeShop Show(ShopType type)
	{
		PopupChargeShop popup = Show<PopupChargeShop>("popup charge shop");
		CoroutineRunner.Start(popup.Load((int)type));
		return popup;
	}

	public void SetTitle(string title)
	{
		this.title.text = title;
	}

	public void SetDesc(string desc)
	{
		this.desc.text = desc;
	}

	public override bool IsInited()
	{
		return loaded;
	}

	IEnumerator Load(int shopNo)
	{
		yield return NetworkCheck.Check();
		Locker.Lock();

		var req = Reef.GetChargeItemList(shopNo);
		yield return req;

		Locker.Release();
		if (req.isError) {
			yield return SessionCheck.Check(req.errorCode);
			SystemLayer.ShowAlarm(GameString.GetString("label_error"), req.displayError);
			OnClickCancel();
			yield break;
		}

		goods.Clear();
		foreach (ChargeItemResponse r in req.response.list)
			goods.Add(new ChargeShopItem(r));
		loaded = true;
	}

	public void OnClickCharge(int index)
	{
		if (index < 0 || index >= goods.Count) return;
		ChargeShopItem item = goods[index];
		MoneyType type = (MoneyType)item.response.money_type;
		if (!Reef.user.CheckMoney(type, item.response.e_val)) {
			SystemLayer.ShowShortage(type);
			return;
		}
		if (onCharge != null) onCharge(this, item);
	}

	public void OnClickUse(int index)
	{
		if (index < 0 || index >= goods.Count) return;
		ChargeShopItem item = goods[index];
		if (item.item == null) {
			Toast.Show(GameString.GetString("msg_no_item"), 3f);
			return;
		}
		if (onUse != null) onUse(this, item);
	}

	public void OnClickCancel()
	{
		if (onCancel != null) onCancel();
		OnClose();
	}

	public void OnClose()
	{
		Destroy(gameObject);
	}

	public override bool OnEscape()
	{
		OnClickCancel();
		return true;
	}
}
