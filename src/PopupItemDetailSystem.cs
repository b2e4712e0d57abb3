/*
 * Same item-detail view as the regular popup, opened as a system popup under its own prefab name.
 */
using UnityEngine;

public class PopupItemDetailSystem : SystemPopup
{
	ItemData data;
	public UIItemDataSlot item;
	public static PopupItemDetailSystem ShowPopup(string item_no)
	{
		PopupItemDetailSystem popup = Show<PopupItemDetailSystem>("popup item detail system");
		popup.Init(item_no);
		return popup;
    }

    /// <summary>
    /// The looked-up data is assigned straight to the slot, which displays it.
    /// </summary>
    public void Init(string item_no)
    {
		data = ItemSheet.sheet.GetItem(item_no);
		item.data = data;
    }

	public override bool IsInited()
	{
		return true;
	}

    public override bool OnEscape()
    {
		OnClickClose();
		return true;
    }

	public void OnClickClose()
    {
		Destroy(gameObject);
    }
}
