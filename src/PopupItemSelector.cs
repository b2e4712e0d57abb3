/*
 * Popup for picking one item from a list of a given type. The picked item is shown in a detail
 * module and passed to onSelectItem only when confirmed, after which the popup closes. The popup
 * layer cover is switched off while this popup is in the foreground and back on when it goes to
 * the background.
 */
using UnityEngine;

[Version("v4")]
public class PopupItemSelector : Popup<PopupItemSelector>
{

	public System.Action<Item> onSelectItem;
	public ModuleItem mItem;
	public UIItemList list;

	public static PopupItemSelector ShowPopup(ItemType type)
	{
		PopupItemSelector popup = Popup<PopupItemSelector>._Show("popup item selector");
		popup.Init(type);
		return popup;
	}

	void Awake()
	{
		mItem.SetActive(false);
	}

	protected override void OnCallForeground()
	{
		PopupLayer.SetCover(false);
	}

	protected override void OnCallBackground()
	{
		PopupLayer.SetCover(true);
	}

	/// <summary>
	/// Battle items use the pocket-specific list instead of the generic type list.
	/// </summary>
	public void Init(ItemType type)
    {
		list.ClearList();
		if (type == ItemType.BATTLE)
		{
			list.SetBattlePocketList();
		}
        else
		{
			list.SetList(type);
		}
    }

	public override bool IsInited()
	{
		return list.loaded;
	}

	/// <summary>
	/// A null item hides the detail module.
	/// </summary>
	public void OnSelectItem(Item item)
	{
		if (item == null)
		{
			mItem.SetActive(false);
			return;
		}
		if (mItem == null)
			return;
		mItem.SetActive(true);
		mItem.item = item;
	}

	/// <summary>
	/// Nothing happens until an item is shown; the callback runs before the popup closes.
	/// </summary>
	public void OnClickSelectItem()
	{
		if (mItem.item == null)
		{
			return;
		}
		if (onSelectItem != null)
		{
			onSelectItem(mItem.item);
		}
		
		OnClickClose();
	}

	public void OnClickSortPopup()
	{
		var popup = PopupInvenSort.ShowPopup(list);
		// After a re-sort the first item in the list becomes the selection.
		popup.onSort = () => {
			list.SelectItem(list.GetItem(0));
		};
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
