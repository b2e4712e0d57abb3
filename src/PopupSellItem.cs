/*
 * Sells some count of one inventory item. The count starts at 1 for sellable items and is changed
 * with plus, minus or all. Each change animates the shown gold toward count times the item's sell
 * price. Selling runs a coroutine that sends the request, refreshes the inventory list, reselects
 * the first item once the stack is gone, closes, and shows the gold gained.
 */
using UnityEngine;
using TMPro;
using System.Collections;
using Galrarel;
using UnityEngine.UI;

[Version("v4")]
public class PopupSellItem : SystemPopup
{
	private Item item;
	private PopupInventory inven;
	
	public TextMeshProUGUI title;
	public TextMeshProUGUI count;
	public ResizeText price;
	public Button plus;
	public Button minus;
	public UIToggle tgAll;
	public UISellCountTextEffect countEff;

	private int displayPrice;
	public float priceUpTime = 0.5f;
	private bool selling;

	/// <summary>
	/// The count is kept in a SecInt, and the property converts it to and from int.
	/// </summary>
	private SecInt sellCnt = 0;
	public int SellCnt { get { return sellCnt; } set { sellCnt=value; } }

	public static PopupSellItem ShowPopup(Item i, PopupInventory popup)
	{
		var popupSellItem = SystemPopup.Show<PopupSellItem>("popup sell item", false);
		popupSellItem.Init(i, popup);
		return popupSellItem;
    }
	
	private void Init(Item i, PopupInventory popup) 
	{
		if(i == null)
		{
			Destroy(gameObject);
			return;
		}
		
		this.item = i;
		this.inven = popup;
		
		//display
		InitItemInfo();
		title.text = item.displayName;
	}
	
	private void InitItemInfo()
	{
		if(item.data.canSell)
		{
			SellCnt = 1;
			UpdateSellInfo();
		}
	}
		
	public void OnClickSell()
	{
		// The flag blocks a second request while one is running. It is cleared only on error,
		// since success closes the popup.
		if(selling) return;
		selling = true;
		CoroutineRunner.Start(SetItemSell(item, sellCnt));
	}
	
	public void OnClickAll()
	{
		SellCnt = item.cnt;
		UpdateSellInfo();
		countEff.OnEffect();
	}
	
	public void OnClickPlus()
	{
		SellCnt++;
		UpdateSellInfo();
		countEff.OnEffect();
	}
	
	public void OnClickMinus()
	{
		SellCnt--;
		UpdateSellInfo();
		countEff.OnEffect();
	}
	
	public void OnClickClose()
	{
		LeanTween.cancel(gameObject);
		Destroy(gameObject);
	}

	private void UpdateSellInfo()
	{
		// Plus is enabled while the count is below the stack size and minus while it is above 1,
		// so the buttons keep the count within 1 to cnt.
		plus.interactable = SellCnt < item.cnt;
		minus.interactable = SellCnt > 1;
		UpdateGold(sellCnt * item.data.sellGold);
		count.text = SellCnt.ToString();
	}

	private void UpdateGold(int destGold)
	{
		// Cancels the running tween so only one drives displayPrice. The new tween starts from the
		// value shown now: going from 2 to 3 items at 100 gold each moves from 200 to 300 over
		// priceUpTime.
		LeanTween.cancel(gameObject);
		LeanTween.value(gameObject, displayPrice, destGold, priceUpTime).setOnUpdate((value) => {
			displayPrice = (int)value;
			price.text = string.Format("{0:#,0}", displayPrice);
		});
	}
	
	IEnumerator SetItemSell(Item item, int cnt)
	{
		yield return NetworkCheck.Check();

		// Gold is computed before the request, from the count passed in.
		var gold = cnt * item.data.sellGold;
		
		SetItemSellRequest req = Reef.SetItemSell(item, cnt);
		yield return req;
		
		if(req.isError)
		{
			yield return SessionCheck.Check(req.response.error);
			Toast.Show(req.displayError, 3);
			selling = false;
			yield break;
		}

		Reef.user.gameReporter.SetGameReport(GameReportType.SellItem, 1);
		
		SoundControl.PlayFxs("23006", 1);
		inven.list.UpdateList();
		// Once the whole stack is sold, the inventory selects its first listed item.
		if(item.cnt <= 0) {
			inven.OnSelectItem(inven.list.GetItem(0));
		}
		OnClickClose();
		FloatingSellResult.Show(gold, 2f);
	}
	
	public override bool IsInited() {return true;}
	
	public override bool OnEscape ()
	{
		OnClickClose ();
		return true;
	}
}
