using UnityEngine;

/// <summary>
/// The item lists' order (UIItemList.sort): order1 by count, order2 by rank; positive is
/// ascending, negative descending, 0 leaves that key out. The choice is kept in PlayerPrefs.
/// </summary>
public class ItemSort
{
	const string KEY = "key.item.sort.";

	public int order1 { get { return PlayerPrefs.GetInt(KEY + "order1", 0); } set { PlayerPrefs.SetInt(KEY + "order1", value); } }
	public int order2 { get { return PlayerPrefs.GetInt(KEY + "order2", 0); } set { PlayerPrefs.SetInt(KEY + "order2", value); } }
}
