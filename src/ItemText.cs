using TMPro;
using UnityEngine;

/// <summary>
/// A line of the sell-all batch: the item's name and count; Equals tells whether it stands for
/// that item.
/// </summary>
public class ItemText : MonoBehaviour
{
	public TextMeshProUGUI text;

	Item item;

	public void SetItem(Item item)
	{
		this.item = item;
		text.text = string.Format("{0} x{1:#,0}", item.displayName, item.cnt);
	}

	public bool Equals(Item other)
	{
		return item == other;
	}
}
