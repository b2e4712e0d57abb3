/// <summary>
/// One item spent in battle, for the item-use request that follows the battle: the inventory id
/// and how many were used.
/// </summary>
public class ItemUseData
{
	public string inum;
	public SecInt count = 0;

	public ItemUseData(string inum, int count)
	{
		this.inum = inum;
		this.count = count;
	}
}
