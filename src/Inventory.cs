using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The player's items (user.inventory), one Item per server stack (ii_num). Replies add, update
/// and remove stacks; a stack that arrives or grows is flagged new until ClearNewFlag.
/// </summary>
public class Inventory
{
	List<Item> items = new List<Item>();

	/// <summary>
	/// For rewards and purchases: a new stack is added, a held one takes the reply's count, and a
	/// deleted or emptied one goes. New and grown stacks are flagged new.
	/// </summary>
	public void AddOrUpdateItem(ItemResponse r)
	{
		Apply(r, true);
	}

	/// <summary>
	/// For spending: as AddOrUpdateItem, but no new flag is raised.
	/// </summary>
	public void UpdateItem(ItemResponse r)
	{
		Apply(r, false);
	}

	void Apply(ItemResponse r, bool markNew)
	{
		int i = IndexOf(r.i_num);
		if (r.status == ItemStatus.DELETE || r.item_cnt <= 0)
		{
			if (i >= 0) items.RemoveAt(i);
			return;
		}
		if (i < 0)
		{
			Item item = Item.Create(r);
			item.isNew = markNew;
			items.Add(item);
			return;
		}
		Item held = items[i];
		if (markNew && r.item_cnt > held.cnt) held.isNew = true;
		held.Set(r);
	}

	int IndexOf(string ii_num)
	{
		for (int i = 0; i < items.Count; i++)
		{
			if (items[i].ii_num == ii_num) return i;
		}
		return -1;
	}

	/// <summary>
	/// Takes cnt off the stack with that inventory id; an emptied stack goes.
	/// </summary>
	public void SubItem(string ii_num, int cnt)
	{
		int i = IndexOf(ii_num);
		if (i < 0) return;
		items[i].cnt -= cnt;
		if (items[i].cnt <= 0) items.RemoveAt(i);
	}

	/// <summary>
	/// The first stack of that item number, or null.
	/// </summary>
	public Item FindItem(string item_no)
	{
		for (int i = 0; i < items.Count; i++)
		{
			if (items[i].no == item_no) return items[i];
		}
		return null;
	}

	/// <summary>
	/// The stack with that inventory id, or null.
	/// </summary>
	public Item FindItemByNum(string ii_num)
	{
		int i = IndexOf(ii_num);
		return i < 0 ? null : items[i];
	}

	/// <summary>
	/// The stacks whose type is one of the flags in type.
	/// </summary>
	public List<Item> GetItems(ItemType type)
	{
		List<Item> list = new List<Item>();
		for (int i = 0; i < items.Count; i++)
		{
			if (items[i].data != null && (items[i].data.type & type) != 0) list.Add(items[i]);
		}
		return list;
	}

	public bool HaveNewItem(ItemType type)
	{
		for (int i = 0; i < items.Count; i++)
		{
			if (items[i].isNew && items[i].data != null && (items[i].data.type & type) != 0) return true;
		}
		return false;
	}

	/// <summary>
	/// The same with the type flags given as a number (4 is GROWUP, 104 BOX, CRAFT and ETC).
	/// </summary>
	public bool HaveNewItem(int type)
	{
		return HaveNewItem((ItemType)type);
	}

	public void ClearNewFlag()
	{
		for (int i = 0; i < items.Count; i++) items[i].isNew = false;
	}

	/// <summary>
	/// What the inventory holds against the lab's maxWeight: the count of all stacks together.
	/// </summary>
	public string weight
	{
		get
		{
			int sum = 0;
			for (int i = 0; i < items.Count; i++) sum += items[i].cnt;
			return sum.ToString();
		}
	}

	/// <summary>
	/// Gold and titan scrolls that cannot be used from the inventory are money handed out as
	/// items: each such stack is used up at once through ItemConsumer, one after another.
	/// </summary>
	public void UseBaseMoneyItems()
	{
		List<ConsumeItem> list = new List<ConsumeItem>();
		for (int i = 0; i < items.Count; i++)
		{
			ConsumeItem c = items[i] as ConsumeItem;
			if (c == null || c.data.invenUse) continue;
			if (c.data.subType == ItemSubType.GOLD_SCROLL || c.data.subType == ItemSubType.TP_SCROLL) list.Add(c);
		}
		if (list.Count > 0) Galrarel.CoroutineRunner.Start(UseAll(list));
	}

	IEnumerator UseAll(List<ConsumeItem> list)
	{
		for (int i = 0; i < list.Count; i++)
		{
			yield return ItemConsumer.SetItemAutoConsume(list[i], list[i].cnt);
		}
	}
}
