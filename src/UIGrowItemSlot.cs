/// <summary>
/// A growth material cell: the item cell, whose count (cnt) shows what is left of the stack while
/// materials are being picked.
/// </summary>
public class UIGrowItemSlot : UIItemSlot
{
	public int cnt
	{
		get { return item == null ? 0 : int.Parse(count.text); }
		set { count.text = value.ToString(); }
	}
}
