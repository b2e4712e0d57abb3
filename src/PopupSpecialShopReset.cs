/*
 * Confirmation popup for resetting the special shop. ShowPopup creates it and Init computes the
 * cost, which doubles with each reset already done. OnClickOk checks the user's money and opens
 * the shortage dialog instead of calling onOk when it falls short; every close path destroys the
 * object.
 */
using System;
using UnityEngine.UI;
using TMPro;

using Galrarel;
using UnityEngine;

public class PopupSpecialShopReset : SystemPopup {
	#pragma warning disable 0649
	public MoneyIcon moneyIcon;
	public TextMeshProUGUI moneyValue;
	public TextMeshProUGUI descCount;
	#pragma warning restore 0649

	public Action onOk;

	SpecialShopResponse shopResponse;
	int resetMoney;

	public static PopupSpecialShopReset ShowPopup (SpecialShopResponse shopResponse) {
		var popup = Show<PopupSpecialShopReset>("popup special shop reset", false);
		popup.Init(shopResponse);
		return popup;
	}

	void Init(SpecialShopResponse shopResponse){
		moneyIcon.type = (MoneyType)shopResponse.money_type;

		// Example: e_val 50 with specialResetCnt 3 costs 50 * 8 = 400; with a count of 0 the cost
		// is just e_val.
		resetMoney = shopResponse.e_val * (int)Mathf.Pow(2, Reef.user.specialResetCnt);
		descCount.text = GameString.GetStringFormat("form_specialshop_reset", Reef.user.specialResetCnt);
		moneyValue.text = resetMoney.ToString();
		this.shopResponse = shopResponse;
	}

	public void OnClickOk(){
		// Without an onOk handler the money check is skipped and the popup just closes.
		if(onOk != null){
			if(Reef.user.CheckMoney((MoneyType)shopResponse.money_type, resetMoney) == false){
				SystemLayer.ShowShortage((MoneyType)shopResponse.money_type, ()=>{
					OnClose();
				});
				return;
			}

			onOk();
		}
		OnClose();
	}

	public void OnClose(){
		Destroy(gameObject);
	}

	public override bool OnEscape() {
		OnClose();
		return true;
	}
}
