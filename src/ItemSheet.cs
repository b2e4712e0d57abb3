using System.Collections.Generic;

public class ItemSheet : Galrarel.DataBox<string, ItemData> {
	private static ItemSheet _this;

	private ItemSheet() : base("item_info.txt") {
		ItemSheet._this = this;
	}

	public static ItemSheet sheet {
		get {
			if (ItemSheet._this == null)
				ItemSheet._this = new ItemSheet();
			return ItemSheet._this;
		}
	}

	/// <summary>
	/// The first item in the table with that sub type, or null.
	/// </summary>
	public ItemData GetItemOrNullBySubtype(ItemSubType subType) {
		List<ItemData> list = GetAllItems();
		for (int i = 0, cnt = list.Count; i < cnt; i++) {
			if (list[i].subType == subType)
				return list[i];
		}
		return null;
	}
}
