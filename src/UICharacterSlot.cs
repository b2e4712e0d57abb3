using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A hero cell: portrait, level, enhance, rank as lit stars and the new mark; loaded turns true
/// once it has been drawn. A null hero shows an empty cell.
/// </summary>
public class UICharacterSlot : UISlot
{
	public Image icon;
	public TextMeshProUGUI level;
	public TextMeshProUGUI enhance;
	public GameObject[] stars;
	public GameObject newMark;
	public GameObject empty;

	Character m_character;

	public bool loaded { get; private set; }

	public Character character
	{
		get { return m_character; }
		set
		{
			m_character = value;
			Show(empty, value == null);
			SetIcon(icon, "s/icon/char", value == null ? null : value.data.icon);
			SetText(level, value == null ? null : "Lv." + value.level);
			SetText(enhance, value == null || value.enhance <= 0 ? null : "+" + value.enhance);
			int rank = value == null ? 0 : ReefUtil.GetRankOrder(value.rank);
			Light(stars, rank);
			Show(newMark, value != null && value.isNew);
			loaded = true;
		}
	}
}
