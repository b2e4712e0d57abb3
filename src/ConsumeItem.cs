/// <summary>
/// An item that is used up for its effect (scrolls, instant boxes, expedition time cuts); what it
/// does is data.subType and how much data.param.
/// </summary>
public class ConsumeItem : Item
{
	public ConsumeItem(ItemResponse r, ItemData d) : base(r, d) { }
}
