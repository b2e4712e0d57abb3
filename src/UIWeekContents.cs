using TMPro;
using UnityEngine;

/// <summary>
/// A tab of the week dungeon gate. The dungeon (data) fills the fixed rewards below it; the
/// monster group (group) shows how many waves wait.
/// </summary>
public class UIWeekContents : MonoBehaviour
{
	public TextMeshProUGUI waves;

	WeekDungeonData m_data;
	WeekMonGroup m_group;

	public WeekDungeonData data
	{
		get { return m_data; }
		set
		{
			m_data = value;
			var drops = GetComponentInChildren<UIDropItemList>(true);
			if (drops != null) drops.UpdateList(FixItemRewardSheet.sheet.GetItem(value.fixItemRewardNo));
		}
	}

	public WeekMonGroup group
	{
		get { return m_group; }
		set
		{
			m_group = value;
			waves.text = value == null ? "0" : value.waveCnt.ToString();
		}
	}

	public void SetActive(bool val)
	{
		gameObject.SetActive(val);
	}
}
