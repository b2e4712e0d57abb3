/// <summary>
/// One item. type is the item's kind flag, subType what a consumable does and param how much;
/// the flags canSell, invenUse and allUse are 1 or 0 in the table.
/// </summary>
public class ItemData : Galrarel.IBaseData<string> {
	private string _no;
	public ItemType type;
	public ItemSubType subType;
	public int rare;
	public Element element;
	public int param;
	public int sellGold;
	public bool canSell;
	public bool invenUse;
	public bool allUse;
	public string icon;

	public string[] items {
		set {
			int idx = 0;
			_no = value[idx++];
			type = (ItemType)int.Parse(value[idx++]);
			subType = (ItemSubType)int.Parse(value[idx++]);
			rare = int.Parse(value[idx++]);
			element = (Element)int.Parse(value[idx++]);
			param = int.Parse(value[idx++]);
			sellGold = int.Parse(value[idx++]);
			canSell = int.Parse(value[idx++]) == 1;
			invenUse = int.Parse(value[idx++]) == 1;
			allUse = int.Parse(value[idx++]) == 1;
			icon = value[idx++];
		}
	}

	public string no {
		get { return _no; }
	}

	public string displayName {
		get { return Galrarel.GameString.GetName("item", no); }
	}

	public string displayDesc {
		get { return Galrarel.GameString.GetDesc("item", no); }
	}
}
