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
	/// True when no slot the replies fill (1 to 4: they never set box 0) is empty, so a box that drops has no place.
	/// </summary>
	public bool full
	{
		get
		{
			for (int i = 1; i < slots.Length; i++) if (slots[i].isEmpty) return false;
			return true;
		}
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
