/*
 * Shows details of one item looked up by its item number in ItemSheet, as a regular popup closed
 * by a button or by Escape.
 */
using UnityEngine;

public class PopupItemDetail : Popup<PopupItemDetail>
{
	ItemData data;
	public UIItemDataSlot item;
	public static PopupItemDetail Show(string item_no)
	{
		PopupItemDetail popup = Popup<PopupItemDetail>._Show("popup item detail");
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

	/// <summary>
	/// Ready at once, because the data is set synchronously in Init.
	/// </summary>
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
