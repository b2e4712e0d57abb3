/// <summary>
/// A grow material: feeding it to a hero gives data.param exp (half when the elements differ,
/// see CharacterGrowEditor).
/// </summary>
public class GrowItem : Item
{
	public GrowItem(ItemResponse r, ItemData d) : base(r, d) { }

	public float exp { get { return data == null ? 0f : data.param; } }
}
