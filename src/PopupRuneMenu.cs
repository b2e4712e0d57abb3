/*
 * Lists the user's unequipped runes and shows details of the selected one, with entry points to
 * sort, enhance or break down a rune. Enhance and break-down popups get UpdateList as their
 * completion callback, so afterward the list is rebuilt and the first slot reselected. The runes'
 * new flags are cleared when this popup is destroyed.
 */
using UnityEngine;
using Galrarel;

public class PopupRuneMenu : Popup<PopupRuneMenu>
{
	public UIRuneItemList list;
	public UIRuneInfo info;

	private RuneItem selectedItem;
	
	public static PopupRuneMenu ShowPopup()
	{
		var popup = Popup<PopupRuneMenu>._Show("popup rune menu", false);
		popup.Init();
		return popup;
	}

	private void Init()
	{
		UpdateList();
	}
	
	private void UpdateList()
	{
		list.SetList(Reef.user.runes.GetNotEquipItems());
		list.OnSelectSlot(0);
		// If the first slot holds no item, the info panel is hidden.
		if(list.grid.GetSlot<UIRuneInvenSlot>(0).item == null) {
			info.gameObject.SetActive(false);
		}
	}
		
	public void OnClickSlot(Item item)
	{
		// Only rune items update the selection; any other item is ignored.
		var runeItem = item as RuneItem;
		if(runeItem != null)
		{
			info.gameObject.SetActive(true);
			selectedItem = runeItem;
			info.rune = runeItem;			
		}
	}

	public void OnClickSort()
	{
		var popup = PopupRuneSort.ShowPopup(list);
		popup.onSort = delegate() {
			list.SelectItem(list.GetItem(0));
		};
	}
	
	public void OnEnhanceRune()
	{
		// selectedItem is set only by OnClickSlot, so a rune must have been selected before this
		// runs.
		var data = RuneEnchantSheet.sheet.GetItem(selectedItem.no);
		if(data != null)
		{
			var popup = PopupRuneEnhance.ShowPopup(data);
            popup.onComplete = UpdateList;
        }
	}
	
	public void OnDisassembleRune()
	{
		RuneCrackData data = RuneCrackSheet.sheet.GetItem(selectedItem.no);
		if(data != null)
		{
			var popup = PopupRuneCrack.ShowPopup(data);
			popup.onComplete = UpdateList;
        }
	}
		
	protected override void OnCallForeground()
	{
		Show();
	}
	
	protected override void OnCallBackground()
	{
		Hide();
	}

    protected override void OnCallDestroy()
    {
        Reef.user.runes.ClearNewFlag();
    }

    public void OnClickClose()
	{
		Destroy(gameObject);
	}
	
	public override bool IsInited() {return true;}
	
	public override bool OnEscape ()
	{
		OnClickClose ();
		return true;
	}
}
