using System.Collections.Generic;

/// <summary>
/// One stack in the player's inventory: the server's inventory id (ii_num), the item number (no)
/// and the count, with the ItemSheet row that says what the item is. isNew marks a stack that
/// arrived or grew since the inventory was last looked at.
/// </summary>
public class Item
{
	public string ii_num;
	public string no;
	public int cnt;
	public ItemData data;
	public bool isNew;
	public int reg_dtm;

	public Item(ItemResponse r, ItemData d)
	{
		data = d;
		Set(r);
	}

	public string displayName { get { return data == null ? no : data.displayName; } }

	/// <summary>
	/// Takes the id, number, count and time from the reply.
	/// </summary>
	public void Set(ItemResponse r)
	{
		ii_num = r.i_num;
		no = r.item_no;
		cnt = r.item_cnt;
		reg_dtm = r.reg_dtm;
	}

	/// <summary>
	/// Makes the kind of item its sheet row says: a GROWUP item is a GrowItem, a BATTLE item a
	/// BattleItem, an exp or gold rate item a BoostItem, any other item with a use (subType) a
	/// ConsumeItem, the rest plain.
	/// </summary>
	public static Item Create(ItemResponse r)
	{
		ItemData d = ItemSheet.sheet.GetItem(r.item_no);
		if (d == null)
			return new Item(r, null);
		if ((d.type & ItemType.GROWUP) != 0)
			return new GrowItem(r, d);
		if ((d.type & ItemType.BATTLE) != 0)
			return new BattleItem(r, d);
		if (d.subType == ItemSubType.EXP_RATE || d.subType == ItemSubType.GOLD_RATE)
			return new BoostItem(r, d);
		if ((int)d.subType != 0)
			return new ConsumeItem(r, d);
		return new Item(r, d);
	}
}
