/// <summary>
/// One line of an item-use request: the inventory id and how many to use.
/// </summary>
public class ItemUseDataForm
{
	public string inum;
	public int count;

	public ItemUseDataForm(string inum, int count)
	{
		this.inum = inum;
		this.count = count;
	}
}
