using System.Collections.Generic;

/// <summary>
/// The grid of runes not worn: one UIRuneInvenSlot per rune in the saved grade order. A tap
/// selects the rune and reports it to the owner (OnClickInvenSlot on a hero's rune tab,
/// OnClickSlot on the rune menu).
/// </summary>
public class UIRuneItemList : UIList
{
	public RuneSort sort = new RuneSort();

	List<Item> items = new List<Item>();
	List<UIRuneInvenSlot> slots = new List<UIRuneInvenSlot>();

	public void SetList(List<Item> list)
	{
		items = new List<Item>(list);
		Sort();
	}

	public void SetSortByGrade(int order)
	{
		sort.orderGrade = order;
		Sort();
	}

	void Sort()
	{
		int order = sort.orderGrade;
		StableSort(items, (a, b) => Order(order, Grade(a), Grade(b)));
		slots = grid.Build<UIRuneInvenSlot>(items.Count);
		for (int i = 0; i < slots.Count; i++)
		{
			slots[i].item = i < items.Count ? items[i] : null;
			slots[i].selected = false;
			slots[i].onClick = s => OnSelectSlot(slots.IndexOf((UIRuneInvenSlot)s));
		}
		loaded = true;
	}

	static int Grade(Item item)
	{
		var rune = item as RuneItem;
		return rune == null ? 0 : rune.grade;
	}

	public Item GetItem(int index)
	{
		return index >= 0 && index < items.Count ? items[index] : null;
	}

	public void OnSelectSlot(int index)
	{
		SelectItem(GetItem(index));
	}

	public void SelectItem(Item item)
	{
		foreach (var s in slots)
			s.selected = item != null && s.item == item;
		Report(item, "OnClickInvenSlot", "OnClickSlot");
	}
}
