/// <summary>
/// An item used in battle (type BATTLE); detail is its BattleItemSheet row (target, attack and
/// the option it puts on for some turns).
/// </summary>
public class BattleItem : Item
{
	public BattleItem(ItemResponse r, ItemData d) : base(r, d) { }

	public BattleItemData detail { get { return BattleItemSheet.sheet.GetItem(no); } }
}
