using System.Collections;
using System.Collections.Generic;
using Galrarel;
using UnityEngine;

/// <summary>
/// Scene "06.1 special shop": the special shop of shop level shopLv. It reads the shop (its reset
/// price, getSpecialShopList) and its goods (getSpecialItemList). A goods is bought once
/// (setBuySpecialItem) if the player has its price, else the shortage notice opens and nothing is
/// sent; Reset asks first (PopupSpecialShopReset: the price doubles with each reset of the day)
/// and then buys a fresh list.
/// </summary>
[Version("v4")]
public class SpecialShopScene : MonoBehaviour
{
	public int shopLv = 1;

	SpecialShopResponse shop;
	List<SpecialShopItem> items = new List<SpecialShopItem>();
	bool busy;

	IEnumerator Start()
	{
		Menu.isLobby = false;
		MenuClose.SetEscape(GoLobby);
		yield return Load();
		ReefScreen.FadeIn();
	}

	IEnumerator Load()
	{
		yield return NetworkCheck.Check();
		Locker.Lock();

		var info = Reef.GetSpecialShopInfo(shopLv);
		yield return info;
		if (info.isError) {
			Locker.Release();
			yield return SessionCheck.Check(info.errorCode);
			SystemLayer.ShowAlarm(GameString.GetString("label_error"), info.displayError, GoLobby);
			yield break;
		}
		shop = info.response.sr;

		var req = Reef.GetSpecialShopList(shopLv);
		yield return req;
		Locker.Release();
		if (req.isError) {
			yield return SessionCheck.Check(req.errorCode);
			SystemLayer.ShowAlarm(GameString.GetString("label_error"), req.displayError, GoLobby);
			yield break;
		}
		SetList(req.response.list);
	}

	void SetList(List<SpecialShopItemResponse> list)
	{
		items.Clear();
		foreach (SpecialShopItemResponse r in list)
			items.Add(new SpecialShopItem(r));
	}

	/// <summary>
	/// A tap on the buy button of the goods at index.
	/// </summary>
	public void OnClickBuy(int index)
	{
		if (busy || index < 0 || index >= items.Count) return;
		SpecialShopItem item = items[index];
		MoneyType type = (MoneyType)item.response.money_type;
		if (!Reef.user.CheckMoney(type, item.response.e_val)) {
			SystemLayer.ShowShortage(type);
			return;
		}
		CoroutineRunner.Start(this, Buy(item));
	}

	IEnumerator Buy(SpecialShopItem item)
	{
		busy = true;
		yield return NetworkCheck.Check();
		Locker.Lock();

		var req = Reef.SetBuySpecialItem(item);
		yield return req;

		Locker.Release();
		busy = false;
		if (req.isError) {
			yield return SessionCheck.Check(req.errorCode);
			SystemLayer.ShowAlarm(GameString.GetString("label_error"), req.displayError);
			yield break;
		}

		// Each goods sells once; it leaves the list.
		items.Remove(item);
		SoundControl.PlayFxs("21005", 1f);
		PopupItemResponseReward.ShowPopup(req.response.i_list,
			GameString.GetString("title_buy_complete"), GameString.GetString("msg_buy_complete"));
	}

	public void OnClickReset()
	{
		if (busy || shop == null) return;
		var popup = PopupSpecialShopReset.ShowPopup(shop);
		popup.onOk = () => CoroutineRunner.Start(this, ResetList());
	}

	IEnumerator ResetList()
	{
		busy = true;
		yield return NetworkCheck.Check();
		Locker.Lock();

		int price = shop.e_val * (int)Mathf.Pow(2, Reef.user.specialResetCnt);
		var req = Reef.ResetSpecialShop(shopLv, (MoneyType)shop.money_type, price);
		yield return req;

		Locker.Release();
		busy = false;
		if (req.isError) {
			yield return SessionCheck.Check(req.errorCode);
			SystemLayer.ShowAlarm(GameString.GetString("label_error"), req.displayError);
			yield break;
		}
		SetList(req.response.list);
	}

	void GoLobby()
	{
		SceneUtility.LoadScene(ReefScene.NEWCHAR, true);
	}
}
