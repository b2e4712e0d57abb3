/// <summary>
/// One slot of the battle pocket: the inventory id of the battle item put there ("0" for none).
/// Slots past the pocket's open count are locked.
/// </summary>
public class ItemPocketSlot
{
	public int slotNo { get; private set; }
	public string inum = "0";
	ItemPocket pocket;

	public ItemPocketSlot(ItemPocket pocket, int slotNo)
	{
		this.pocket = pocket;
		this.slotNo = slotNo;
	}

	public bool isLock { get { return slotNo >= pocket.openCount; } }

	/// <summary>
	/// The battle item held under the slot's id, or null when none is put or none is left.
	/// </summary>
	public BattleItem item
	{
		get
		{
			if (string.IsNullOrEmpty(inum) || inum == "0") return null;
			return Reef.user.inventory.FindItemByNum(inum) as BattleItem;
		}
	}

	/// <summary>
	/// How many of the item the player holds.
	/// </summary>
	public SecInt count { get { BattleItem i = item; return i == null ? 0 : i.cnt; } }
}
