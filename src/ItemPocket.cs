/// <summary>
/// The battle pocket (user.pocket): four slots of battle items taken into battle, and the
/// pocket's level as the server keeps it. The lab says how many slots are open.
/// </summary>
public class ItemPocket
{
	public const int SLOT_COUNT = 4;

	public SecInt lv = 0;
	ItemPocketSlot[] slots = new ItemPocketSlot[SLOT_COUNT];

	public ItemPocket()
	{
		for (int i = 0; i < SLOT_COUNT; i++) slots[i] = new ItemPocketSlot(this, i);
	}

	public int openCount { get { return Reef.user.lab.battleItemCount; } }

	/// <summary>
	/// Takes the level and the slots' inventory ids from the server.
	/// </summary>
	public void Init(int lv, string[] inums)
	{
		this.lv = lv;
		for (int i = 0; i < SLOT_COUNT; i++) slots[i].inum = i < inums.Length && inums[i] != null ? inums[i] : "0";
	}

	public ItemPocketSlot GetSlot(int i) { return slots[i]; }

	/// <summary>
	/// Puts the item in the slot; the same item leaves any other slot.
	/// </summary>
	public void SetItem(int slotNo, string inum)
	{
		for (int i = 0; i < SLOT_COUNT; i++)
		{
			if (slots[i].inum == inum) slots[i].inum = "0";
		}
		slots[slotNo].inum = inum;
	}
}
