using TMPro;
using UnityEngine;

/// <summary>
/// The field map's screen: the area's name and how far through its cells the party is, shown
/// while on a cell (isCell); the battle pocket panel, which Escape closes first.
/// </summary>
public class UIField : MonoBehaviour
{
	public GameObject cellUI;
	public TextMeshProUGUI areaName;
	public TextMeshProUGUI progress;
	public GameObject pocketPanel;

	bool m_isCell;
	public bool isCell
	{
		get { return m_isCell; }
		set
		{
			m_isCell = value;
			cellUI.SetActive(value);
		}
	}

	public void Init()
	{
		isCell = false;
		pocketPanel.SetActive(false);
		RefreshAreaDisplay();
	}

	public void RefreshAreaDisplay()
	{
		Field field = Reef.user.record.currentField;
		areaName.text = field == null ? string.Empty : field.displayName;
	}

	/// <summary>
	/// The cells passed out of the area's cells.
	/// </summary>
	public void RefreshAreaReward(AreaManager am)
	{
		progress.text = string.Format("{0} / {1}", Reef.user.record.currentCellNo, am.area.CellCount);
	}

	public void SetBattlePocket(bool show)
	{
		pocketPanel.SetActive(show);
	}

	/// <summary>
	/// True when Escape closed the pocket panel.
	/// </summary>
	public bool OnEscape()
	{
		if (!pocketPanel.activeSelf)
			return false;
		pocketPanel.SetActive(false);
		return true;
	}

	public void SetActive(bool val)
	{
		gameObject.SetActive(val);
	}
}
