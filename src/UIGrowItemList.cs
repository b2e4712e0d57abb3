using System.Collections.Generic;

/// <summary>
/// The growth materials held: one UIGrowItemSlot per stack whose element the sort lets through
/// (a material with no element counts as NONE), ordered by count then grade. A tap reports
/// OnClickGrowItem(slot) to the owner.
/// </summary>
public class UIGrowItemList : UIList
{
	public GrowItemSort sort = new GrowItemSort();

	List<UIGrowItemSlot> slots = new List<UIGrowItemSlot>();

	void OnEnable()
	{
		UpdateList();
	}

	public void SetFilter(Element element)
	{
		sort.element = element;
		UpdateList();
	}

	public void SetSortByCount(int order)
	{
		sort.orderCount = order;
		UpdateList();
	}

	public void SetSortByGrade(int order)
	{
		sort.orderGrade = order;
		UpdateList();
	}

	void UpdateList()
	{
		var items = new List<Item>();
		Element filter = sort.element;
		foreach (var item in Reef.user.inventory.GetItems(ItemType.GROWUP))
		{
			Element e = item.data.element == 0 ? Element.NONE : item.data.element;
			if ((e & filter) != 0)
				items.Add(item);
		}
		int byCount = sort.orderCount, byGrade = sort.orderGrade;
		StableSort(items, (a, b) => {
			int c = Order(byCount, a.cnt, b.cnt);
			return c != 0 ? c : Order(byGrade, a.data.rare, b.data.rare);
		});
		slots = grid.Build<UIGrowItemSlot>(items.Count);
		for (int i = 0; i < slots.Count; i++)
		{
			slots[i].item = i < items.Count ? items[i] : null;
			slots[i].onClick = s => Report(s, "OnClickGrowItem");
		}
		loaded = true;
	}
}
