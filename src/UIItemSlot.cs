using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// An inventory cell: the item's icon, its count, its rank as lit stars, the new mark and, in
/// check mode, the check mark. A null item shows an empty cell.
/// </summary>
public class UIItemSlot : UISlot
{
	public Image icon;
	public TextMeshProUGUI count;
	public GameObject[] stars;
	public GameObject newMark;
	public GameObject checkMark;

	Item m_item;
	bool m_isChecked;

	public Item item
	{
		get { return m_item; }
		set
		{
			m_item = value;
			SetIcon(icon, "s/icon/item_s", value == null || value.data == null ? null : value.data.icon);
			SetText(count, value == null ? null : value.cnt.ToString());
			// A rune's rank is its grade; other items take the rarity of their sheet row.
			int rank = value == null || value.data == null ? 0 : value is RuneItem ? ((RuneItem)value).grade : value.data.rare;
			Light(stars, rank);
			Show(newMark, value != null && value.isNew);
			isChecked = false;
		}
	}

	public bool isChecked
	{
		get { return m_isChecked; }
		set
		{
			m_isChecked = value;
			Show(checkMark, value);
		}
	}
}
