using Galrarel;

/// <summary>
/// What the party did in the area's battles so far: skills and items used, turns, heroes lost.
/// </summary>
[Version("v4")]
public class AreaReport
{
	public int skillCnt;
	public int itemCnt;
	public SecInt usedTurn = 0;
	public int charDieCnt;
}
