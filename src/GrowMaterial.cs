/// <summary>
/// A grow material set aside in CharacterGrowEditor: the stack it comes from and how many of it
/// are to be fed.
/// </summary>
public class GrowMaterial
{
	public GrowItem item { get; private set; }
	public int count;

	public GrowMaterial(GrowItem item)
	{
		this.item = item;
	}

	public string itemNo { get { return item.no; } }
}
