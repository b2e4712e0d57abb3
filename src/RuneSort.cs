using UnityEngine;

/// <summary>
/// The rune list's order (UIRuneItemList.sort): by grade, positive ascending, negative
/// descending, 0 as the runes are held. The choice is kept in PlayerPrefs.
/// </summary>
public class RuneSort
{
	const string KEY = "key.rune.sort.grade";

	public int orderGrade { get { return PlayerPrefs.GetInt(KEY, 0); } set { PlayerPrefs.SetInt(KEY, value); } }
}
