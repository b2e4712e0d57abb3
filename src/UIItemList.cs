using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The inventory grid: one UIItemSlot per stack of the chosen item types, in the saved sort
/// order. In Select mode a tap selects one item and reports OnSelectItem(item) to the owner; in
/// Check mode a tap ticks or unticks it and reports OnCheckItem or OnUncheckItem.
/// </summary>
public class UIItemList : UIList
{
	public ItemSort sort = new ItemSort();

	ItemType type;
	bool pocketList;
	readonly List<Item> items = new List<Item>();
	List<UIItemSlot> slots = new List<UIItemSlot>();
	ListMode m_mode = ListMode.Select;

	public ListMode mode
	{
		get { return m_mode; }
		set
		{
			m_mode = value;
			foreach (var s in slots)
			{
				s.isChecked = false;
				s.selected = false;
			}
		}
	}

	public void SetList(ItemType type)
	{
		this.type = type;
		pocketList = false;
		UpdateList();
	}

	/// <summary>
	/// The battle items that are not in the battle pocket yet.
	/// </summary>
	public void SetBattlePocketList()
	{
		type = ItemType.BATTLE;
		pocketList = true;
		UpdateList();
	}

	/// <summary>
	/// Reads the inventory again (after a sell or a use) and rebuilds the cells.
	/// </summary>
	public void UpdateList()
	{
		items.Clear();
		foreach (var item in Reef.user.inventory.GetItems(type))
			if (!pocketList || !InPocket(item))
				items.Add(item);
		Sort();
	}

	static bool InPocket(Item item)
	{
		for (int i = 0; i < ItemPocket.SLOT_COUNT; i++)
			if (Reef.user.pocket.GetSlot(i).inum == item.ii_num)
				return true;
		return false;
	}

	public void ClearList()
	{
		items.Clear();
		grid.Clear();
		slots.Clear();
	}

	public void SetSortByCount(int order)
	{
		sort.order1 = order;
		Sort();
	}

	public void SetSortByRank(int order)
	{
		sort.order2 = order;
		Sort();
	}

	void Sort()
	{
		int byCount = sort.order1, byRank = sort.order2;
		StableSort(items, (a, b) => {
			int c = Order(byCount, a.cnt, b.cnt);
			return c != 0 ? c : Order(byRank, Rank(a), Rank(b));
		});
		slots = grid.Build<UIItemSlot>(items.Count);
		for (int i = 0; i < slots.Count; i++)
		{
			slots[i].item = i < items.Count ? items[i] : null;
			slots[i].selected = false;
			slots[i].onClick = OnClickSlot;
		}
		loaded = true;
	}

	static int Rank(Item item)
	{
		return item.data == null ? 0 : item.data.rare;
	}

	public Item GetItem(int index)
	{
		return index >= 0 && index < items.Count ? items[index] : null;
	}

	/// <summary>
	/// Marks the item's cell and tells the owner; null clears the selection.
	/// </summary>
	public void SelectItem(Item item)
	{
		foreach (var s in slots)
			s.selected = item != null && s.item == item;
		Report(item, "OnSelectItem");
	}

	void OnClickSlot(UISlot cell)
	{
		var slot = (UIItemSlot)cell;
		if (slot.item == null)
			return;
		if (mode == ListMode.Select)
		{
			SelectItem(slot.item);
			return;
		}
		slot.isChecked = !slot.isChecked;
		Report(slot.item, slot.isChecked ? "OnCheckItem" : "OnUncheckItem");
	}
}
