/// <summary>
/// One cell of an area's exploration path, numbered from 0 (the entry cell); idx names it with its area.
/// </summary>
public class Cell
{
	public int no { get; private set; }
	public int map { get; private set; }
	public string idx { get; private set; }

	public Cell(Area area, int no)
	{
		this.no = no;
		map = area.data.map;
		idx = string.Format("{0}_{1}", area.no, no);
	}
}
