using TMPro;
using UnityEngine.UI;

/// <summary>
/// A rune set tab of the rune make popup: the set's image and name; lit while selected.
/// </summary>
public class UIRuneGroupSlot : UISlot
{
	public Image icon;
	public TextMeshProUGUI groupName;

	RunePetData m_data;
	public RunePetData data
	{
		get { return m_data; }
		set
		{
			m_data = value;
			SetIcon(icon, "s/icon/item_s", value == null ? null : value.img);
			SetText(groupName, value == null ? null : Galrarel.GameString.GetString(value.name));
		}
	}

	public bool isSelected
	{
		get { return selected; }
		set { selected = value; }
	}
}
