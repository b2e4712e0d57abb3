using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A material a recipe needs: its icon and "held / needed", coloured while short.
/// isOverMaxCnt says whether enough is held; item number 0 means nothing is needed.
/// </summary>
public class UINeedItem : UISlot
{
	public Image icon;
	public TextMeshProUGUI count;
	public Color enoughColor = Color.white;
	public Color shortColor = Color.red;

	public bool isOverMaxCnt { get; private set; }

	public void SetItemInfo(int itemNo, int needCnt)
	{
		if (itemNo == 0)
		{
			isOverMaxCnt = true;
			gameObject.SetActive(false);
			return;
		}
		gameObject.SetActive(true);
		ItemData data = ItemSheet.sheet.GetItem(itemNo.ToString());
		SetIcon(icon, "s/icon/item_s", data == null ? null : data.icon);
		Item held = Reef.user.inventory.FindItem(itemNo.ToString());
		int have = held == null ? 0 : held.cnt;
		// A rune base is held in the rune store, not the inventory.
		if (data != null && data.type == ItemType.RUNE)
			foreach (Item rune in Reef.user.runes.GetNotEquipItems())
				if (rune.no == data.no) have += rune.cnt;
		isOverMaxCnt = have >= needCnt;
		count.color = isOverMaxCnt ? enoughColor : shortColor;
		count.text = string.Format("{0} / {1}", have, needCnt);
	}
}
