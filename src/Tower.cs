/// <summary>
/// One floor of the tower, as its TowerSheet row.
/// </summary>
[Version("v4")]
public class Tower
{
	public TowerData data { get; private set; }

	public Tower(TowerData data)
	{
		this.data = data;
	}
}
