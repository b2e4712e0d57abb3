using System.Collections.Generic;

/// <summary>
/// The player's rune store (user.runes), one RuneItem per rune_num. Runes worn by a hero are
/// kept here too, with status EQUIP.
/// </summary>
public class Runes
{
	List<RuneItem> items = new List<RuneItem>();

	/// <summary>
	/// A new rune is added and flagged new, a held one takes the reply's values, a deleted or
	/// emptied one goes.
	/// </summary>
	public void AddOrUpdateItem(RuneResponse r)
	{
		RuneItem held = FindItem(r.rune_num);
		if (r.status == (int)RuneStatus.DELETE || r.rune_cnt <= 0)
		{
			if (held != null) items.Remove(held);
			return;
		}
		if (held == null)
		{
			held = new RuneItem(r);
			held.isNew = true;
			items.Add(held);
			return;
		}
		if (r.rune_cnt > held.cnt) held.isNew = true;
		held.Set(r);
	}

	public RuneItem FindItem(string rune_num)
	{
		for (int i = 0; i < items.Count; i++)
		{
			if (items[i].ii_num == rune_num) return items[i];
		}
		return null;
	}

	/// <summary>
	/// The runes no hero wears, as items for the rune lists.
	/// </summary>
	public List<Item> GetNotEquipItems()
	{
		List<Item> list = new List<Item>();
		for (int i = 0; i < items.Count; i++)
		{
			if (!items[i].isEquip) list.Add(items[i]);
		}
		return list;
	}

	public int Count { get { return items.Count; } }

	public void ClearNewFlag()
	{
		for (int i = 0; i < items.Count; i++) items[i].isNew = false;
	}
}
