using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A hero cell: portrait, level, enhance, rank as lit stars and the new mark. The portrait loads
/// from its bundle; loaded turns true once it has arrived. A null hero shows an empty cell.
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
	Galrarel.AssetLoader loader;

	public bool loaded { get { return loader == null || loader.isDone; } }

	public Character character
	{
		get { return m_character; }
		set
		{
			m_character = value;
			Show(empty, value == null);
			loader = null;
			if (icon != null)
			{
				icon.gameObject.SetActive(value != null);
				if (value != null)
					loader = Galrarel.ImagePool.LoadSprite(icon, "s/icon/char", value.data.icon);
			}
			SetText(level, value == null ? null : "Lv." + value.level);
			SetText(enhance, value == null || value.enhance <= 0 ? null : "+" + value.enhance);
			int rank = value == null ? 0 : ReefUtil.GetRankOrder(value.rank);
			for (int i = 0; i < stars.Length; i++)
				stars[i].SetActive(i < rank);
			Show(newMark, value != null && value.isNew);
		}
	}
}
