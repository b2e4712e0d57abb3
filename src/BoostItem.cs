/// <summary>
/// An item that starts a timed exp or gold rate boost (data.subType EXP_RATE or GOLD_RATE).
/// </summary>
public class BoostItem : Item
{
	public BoostItem(ItemResponse r, ItemData d) : base(r, d) { }
}
