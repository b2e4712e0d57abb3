/*
 * Picks how many of an inventory item to use and passes that count to the inventory popup. The
 * count starts at 1 for items marked usable from the inventory. Plus is enabled below the owned
 * count, minus only above 1, and max jumps straight to the owned count. For items not marked
 * allUse, all three buttons are locked, which leaves the count at 1.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class PopupUseItem : SystemPopup {
	public TextMeshProUGUI count;
	public Button plus, minus, max;
	public UISellCountTextEffect countEff;

	Item item;
	SecInt useCnt = 0;

	private PopupInventory inven;


    public int UseCnt { get { return (int)useCnt; } set { useCnt = value; } }

    public static PopupUseItem ShowPopup(Item i, PopupInventory inven) {
		var popup = SystemPopup.Show<PopupUseItem>("popup use item");
		popup.Init(i, inven);
		return popup;
	}

	/// <summary>
	/// A null item destroys the popup at once, before any field is set.
	/// </summary>
	void Init(Item i, PopupInventory inven) {
		if (i == null) {
			Destroy(gameObject);
			return;
		}
		
		this.item = i;
		this.inven = inven;
		InitItemInfo();
	}

	void InitItemInfo() {
		if(!item.data.invenUse) return;
		UseCnt = 1;
		UpdateInfo();

		if(!item.data.allUse) max.interactable = plus.interactable = minus.interactable = false;
	}

	void UpdateInfo() {
		plus.interactable	= UseCnt < item.cnt;
		minus.interactable  = UseCnt > 1;
		count.text = UseCnt.ToString();
	}

	public void OnClickUse() {
		inven.UseInvenItem(item, UseCnt);
		OnClickClose();
	}

	public void OnClickMax() {
		UseCnt = item.cnt;
		UpdateInfo();
		countEff.OnEffect();
	}

	public void OnClickPlus() {
		UseCnt ++;
		UpdateInfo();
		countEff.OnEffect();
	}

	public void OnClickMinus() {
		UseCnt --;
		UpdateInfo();
		countEff.OnEffect();
	}

	public void OnClickClose() {
		Destroy(gameObject);
	}

	public override bool IsInited() {
		return true;
	}

	public override bool OnEscape() {
		OnClickClose();
		return true;
	}
}
