using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// An item of the sheet (a reward, a cost) rather than a held stack: its icon and name; the
/// owner writes the count.
/// </summary>
public class UIItemDataSlot : UISlot
{
	public Image icon;
	public TextMeshProUGUI itemName;
	public TextMeshProUGUI count;

	ItemData m_data;
	public ItemData data
	{
		get { return m_data; }
		set
		{
			m_data = value;
			GetIcon(value == null ? null : value.icon);
			SetText(itemName, value == null ? null : value.displayName);
		}
	}

	/// <summary>
	/// Shows the item icon of that name.
	/// </summary>
	public void GetIcon(string name)
	{
		SetIcon(icon, "s/icon/item_s", name);
	}

	public void SetActive(bool val)
	{
		gameObject.SetActive(val);
	}
}
