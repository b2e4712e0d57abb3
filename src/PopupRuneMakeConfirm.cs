/*
 * Confirms crafting a rune from a recipe. Init shows the output rune's name, the gold cost,
 * whether the user has enough gold, up to two option lines, and the first material with its count.
 * The make button shows only when enough of that material is held. OnMake checks gold, then runs a
 * coroutine that sends the make request by make_no; on success onComplete runs and then the popup
 * closes.
 */
using UnityEngine;
using TMPro;
using System;
using Galrarel;

public class PopupRuneMakeConfirm : SystemPopup
{
	[Header("[PopupRuneMakeConfirm]")]
	public TextMeshProUGUI runeName;
	public TextMeshProUGUI option1;
	public TextMeshProUGUI option2;
	public TextMeshProUGUI gold;
	public ToggleText tgGold;
	public UINeedItem needItem;
	public GameObject makeBtn;
	public GameObject shortMsg;
	
	public Action onComplete;
	
	private RuneMakeData data;
	
	public static PopupRuneMakeConfirm ShowPopup(RuneMakeData data)
	{
		PopupRuneMakeConfirm popup = SystemPopup.Show<PopupRuneMakeConfirm>("popup rune make confirm", false);
		popup.Init(data);
		return popup;
	}
	
	private void Init(RuneMakeData data)
	{
		if(data == null) 
		{
			OnClose();
			return;
		}
		this.data = data;

		var item = ItemSheet.sheet.GetItem(data.output);
		runeName.text = item.displayName;

		gold.text = data.gold.ToString();
		tgGold.isOn = Reef.user.gold >= data.gold;
		
		RuneInfoData runeInfo = RuneInfoSheet.sheet.GetItem(data.output);
		// Option number 0 blanks the line. Values are fractions shown times 100, so 0.2 appears as
		// 20.
		if(runeInfo.option1_no != 0)
		{
            option1.text = string.Format(GameString.GetString("condition_desc_" + runeInfo.option1_no), 0, 0, runeInfo.option1_val * 100);                	
		}
		else
		{
			option1.text = string.Empty;
		}
		
		if(runeInfo.option2_no != 0)
		{	
            option2.text = GameString.GetStringFormat("condition_desc_" + runeInfo.option2_no, 0, 0, runeInfo.option2_val * 100);                	
		}
		else
		{
			option2.text = string.Empty;
		}

		// Only the first material, m_01, is checked; its number is stored as a string and parsed
		// to int.
		needItem.SetItemInfo(int.Parse(data.m_01), data.m_01_cnt);
		makeBtn.SetActive(needItem.isOverMaxCnt);
		shortMsg.SetActive(!needItem.isOverMaxCnt);
	}
	
	public void OnMake()
	{
		if(!Reef.user.CheckMoney(MoneyType.GOLD, data.gold))
		{
			// On a gold shortage the shortage dialog shows and this popup closes right away.
			SystemLayer.ShowShortage(MoneyType.GOLD);
			OnClose();
			return;
        }
		StartCoroutine(MakeRune());
	}
	
	System.Collections.IEnumerator MakeRune()
	{
		yield return NetworkCheck.Check();
		
		var req = Reef.SetRuneMake(data.make_no);
		yield return req;
		
		// On error onComplete is skipped, so the caller's completion steps do not run.
		if(req.isError)
		{
			yield return SessionCheck.Check(req.errorCode);
			Debug.LogError(req.displayError);
			OnClose();
			yield break;
		}
		if(onComplete != null) {
			onComplete();
		}
		OnClose();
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
