using System.Collections;
using System.Collections.Generic;
using Galrarel;
using TMPro;
using UnityEngine;

/// <summary>
/// The shop of a money (AP, gold or titan; other moneys open the item shop), opened e.g. from the
/// shortage notice. It lists the shop's goods (getShopItemList); buying one first checks the
/// price against the player's money: too little opens the shortage notice and sends nothing,
/// enough sends setBuyShopItem and shows what it gave.
/// </summary>
[Version("v4")]
public class PopupItemShop : SystemPopup
{
	public TextMeshProUGUI title;
	public MoneyIcon icon;

	List<ShopItem> items = new List<ShopItem>();

	bool loaded;
	bool busy;

	public static void Show(MoneyType type)
	{
		PopupItemShop popup = Show<PopupItemShop>("popup item shop");
		popup.Init(type);
	}

	static int GetShopNo(MoneyType type)
	{
		switch (type)
		{
		case MoneyType.AP: return Shop.AP;
		case MoneyType.GOLD: return Shop.GOLD;
		case MoneyType.TITAN: return Shop.TITAN;
		default: return Shop.ITEM;
		}
	}

	void Init(MoneyType type)
	{
		icon.type = type;
		title.text = GameString.GetStringFormat("form_item_shop", ReefUtil.GetMoneyString(type));
		CoroutineRunner.Start(Load(GetShopNo(type)));
	}

	public override bool IsInited()
	{
		return loaded;
	}

	IEnumerator Load(int shopNo)
	{
		yield return NetworkCheck.Check();
		Locker.Lock();

		var req = Reef.GetShopItemList(shopNo);
		yield return req;

		Locker.Release();
		if (req.isError) {
			yield return SessionCheck.Check(req.errorCode);
			SystemLayer.ShowAlarm(GameString.GetString("label_error"), req.displayError);
			OnClickClose();
			yield break;
		}

		items.Clear();
		foreach (ShopItemResponse r in req.response.list)
			items.Add(new ShopItem(r));
		loaded = true;
	}

	/// <summary>
	/// A tap on the buy button of the goods at index.
	/// </summary>
	public void OnClickBuy(int index)
	{
		if (busy || index < 0 || index >= items.Count) return;
		ShopItem item = items[index];
		MoneyType type = (MoneyType)item.response.money_type;
		if (!Reef.user.CheckMoney(type, item.response.e_val)) {
			SystemLayer.ShowShortage(type);
			return;
		}
		CoroutineRunner.Start(Buy(item));
	}

	IEnumerator Buy(ShopItem item)
	{
		busy = true;
		yield return NetworkCheck.Check();
		Locker.Lock();

		var req = Reef.SetBuyItem(item, 1);
		yield return req;

		Locker.Release();
		busy = false;
		if (req.isError) {
			yield return SessionCheck.Check(req.errorCode);
			SystemLayer.ShowAlarm(GameString.GetString("label_error"), req.displayError);
			yield break;
		}

		SoundControl.PlayFxs("21005", 1f);
		PopupItemResponseReward.ShowPopup(req.response.ilist,
			GameString.GetString("title_buy_complete"), GameString.GetString("msg_buy_complete"));
	}

	public void OnClickClose()
	{
		Destroy(gameObject);
	}

	public override bool OnEscape()
	{
		OnClickClose();
		return true;
	}
}
