/*
 * Shows the result of enhancing a rune and sends the enhance request. Init reads the result item's
 * name and up to two option lines, marks whether the user has enough gold, and shows the enhance
 * button only when enough of the needed material is held. OnEnhance checks gold again before
 * starting the request coroutine. On success the popup closes, the result floats up and onComplete
 * runs.
 */
using UnityEngine;
using TMPro;
using System;
using Galrarel;

public class PopupRuneEnhance : SystemPopup
{
	[Header("[PopupRuneEnhance]")]
	public TextMeshProUGUI runeName;
	public TextMeshProUGUI option1;
	public TextMeshProUGUI option2;
	public TextMeshProUGUI gold;
	public ToggleText tgGold;
	public UINeedItem needItem;
	public GameObject enhanceBtn;
	public GameObject shortMsg;
	
	public Action onComplete;
	
	private RuneEnchantData data;

	public static PopupRuneEnhance ShowPopup(RuneEnchantData data)
	{
		PopupRuneEnhance popup = SystemPopup.Show<PopupRuneEnhance>("popup rune enhance", false);
		popup.Init(data);
		return popup;
	}
	
	private void Init(RuneEnchantData data)
	{
		// A null data closes the popup at once and leaves every field unset.
		if(data == null) 
		{
			OnClose();
			return;
		}
		this.data = data;

		var item = ItemSheet.sheet.GetItem(data.result_item);
		runeName.text = item.displayName;

		gold.text = data.gold.ToString();
		tgGold.isOn = Reef.user.gold >= data.gold;
		
		var runeInfo = RuneInfoSheet.sheet.GetItem(data.result_item);
		// An option number of 0 means no option, and the line is blanked.
		if(runeInfo.option1_no != 0)
		{
            // Option values are fractions shown as percentages, so 0.15 appears as 15. The two
            // zeros fill format slots {0} and {1}.
            option1.text = string.Format(GameString.GetString("condition_desc_" + runeInfo.option1_no), 0, 0, runeInfo.option1_val * 100);                	
		}
		else
		{
			option1.text = string.Empty;
		}
		
		if(runeInfo.option2_no != 0)
		{	
            option2.text = string.Format(GameString.GetString("condition_desc_" + runeInfo.option2_no), 0, 0, runeInfo.option2_val * 100);                	
        }
		else
		{
			option2.text = string.Empty;
		}
		
		// base_no is a numeric string: it is parsed here as the material item number and sent
		// as-is in the enhance request.
		needItem.SetItemInfo(int.Parse(data.base_no), data.cnt);
		enhanceBtn.SetActive(needItem.isOverMaxCnt);
		shortMsg.SetActive(!needItem.isOverMaxCnt);
	}
	
	public void OnEnhance()
	{
		if(!Reef.user.CheckMoney(MoneyType.GOLD, data.gold))
		{
			// When gold is short, the shortage dialog gets a fallback that closes this popup.
			Action fallback = delegate() { 
				OnClose();
			};
			SystemLayer.ShowShortage(MoneyType.GOLD, fallback);
			return;
        }
		StartCoroutine(EnhanceRune());
	}
	
	System.Collections.IEnumerator EnhanceRune()
	{
		yield return NetworkCheck.Check();
		
		var req = Reef.SetRuneEnchant(data.base_no);
		yield return req;
		
		if(req.isError)
		{
			yield return SessionCheck.Check(req.errorCode);
			Debug.LogError(req.displayError);
			OnClose();
			yield break;
		}
		
		// The popup is closed before the result shows, and Destroy is deferred to the frame's end,
		// so the lines below still run.
		OnClose();
		
		FloatingRuneUpResult.Show(data);
		if(onComplete != null) {
			onComplete();
		}
	}

	public void OnClose()
	{
		Destroy(gameObject);
	}
	
	public override bool OnEscape ()
	{
		OnClose();
		return true;
	}
}
