using UnityEngine;

/// <summary>
/// The growth material list's filter and order (UIGrowItemList.sort): the elements shown, then
/// count (orderCount) and grade (orderGrade), positive ascending, negative descending, 0 left
/// out. The choice is kept in PlayerPrefs.
/// </summary>
public class GrowItemSort
{
	const string KEY = "key.grow.sort.";

	public Element element { get { return (Element)PlayerPrefs.GetInt(KEY + "element", (int)Element.ALL); } set { PlayerPrefs.SetInt(KEY + "element", (int)value); } }
	public int orderCount { get { return PlayerPrefs.GetInt(KEY + "count", 0); } set { PlayerPrefs.SetInt(KEY + "count", value); } }
	public int orderGrade { get { return PlayerPrefs.GetInt(KEY + "grade", 0); } set { PlayerPrefs.SetInt(KEY + "grade", value); } }
}
