using TMPro;
using UnityEngine;

/// <summary>
/// A tab of the special dungeon gate. The dungeon (data) lists the items its battles may drop;
/// the monster group (group) shows how many waves wait.
/// </summary>
public class UISpecialContents : MonoBehaviour
{
	public TextMeshProUGUI waves;
	public TextMeshProUGUI drops;

	SpecialDungeonData m_data;
	SpecialMonGroup m_group;

	public SpecialDungeonData data
	{
		get { return m_data; }
		set
		{
			m_data = value;
			RandomItemGroup group = NormalItemRewardSheet.sheet.GetGroup(value.normalItemRewardNo);
			var names = new System.Collections.Generic.List<string>();
			if (group != null)
				foreach (string no in group.GetItems())
				{
					ItemData item = ItemSheet.sheet.GetItem(no);
					if (item != null) names.Add(item.displayName);
				}
			drops.text = string.Join("\n", names.ToArray());
		}
	}

	public SpecialMonGroup group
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
