/// <summary>
/// A special dungeon open today, as the special info reply names it (its number), and how many entry
/// charges a day may buy for it.
/// </summary>
public class SpecialDungeonInfo
{
	public string dno;
	public int buy_limit;

	public SpecialDungeonInfo(string dno)
	{
		this.dno = dno;
	}
}
