/// <summary>
/// A world of the world select popup: closed, open or cleared; a tap reports OnSelectWorld(world).
/// </summary>
public class UIWorldSlot : UIOpenSlot
{
	public World world { get; private set; }

	public void SetWorld(World w)
	{
		world = w;
		Set(w.displayName, w.isOpen, w.isClearOrPerfect);
		onClick = s => UIOwner.Report(this, world, "OnSelectWorld");
	}
}
