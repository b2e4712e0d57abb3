/// <summary>
/// The player's box slots (user.boxes); replies carry all five, numbered 0 to 4.
/// </summary>
public class Boxes
{
	BoxItem[] slots;

	public Boxes()
	{
		slots = new BoxItem[5];
		for (int i = 0; i < slots.Length; i++) slots[i] = new BoxItem(i);
	}

	public int count { get { return slots.Length; } }

	public BoxItem GetBox(int i) { return slots[i]; }

	public void SetBox(BoxResponse r)
	{
		slots[r.idx].Set(r);
	}

	/// <summary>
	/// True while any box is opening.
	/// </summary>
	public bool busy
	{
		get
		{
			for (int i = 0; i < slots.Length; i++) if (slots[i].isOpening) return true;
			return false;
		}
	}
}
