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

	/// <summary>
	/// Compares by count, then by rank; equal items keep the order the inventory holds them in.
	/// </summary>
	public int Compare(Item a, Item b)
	{
		int c = Order(order1, a.cnt, b.cnt);
		if (c != 0) return c;
		return Order(order2, Rank(a), Rank(b));
	}

	static int Rank(Item item)
	{
		return item.data == null ? 0 : item.data.rare;
	}

	static int Order(int order, int a, int b)
	{
		return order == 0 ? 0 : order > 0 ? a.CompareTo(b) : b.CompareTo(a);
	}
}
