using UnityEngine;

/// <summary>
/// What cracking a rune gives back: one cell per material of the crack row, with its count;
/// unused cells hide.
/// </summary>
public class UIRuneCrackReward : MonoBehaviour
{
	public UIItemDataSlot[] items;

	RuneCrackData m_data;
	public RuneCrackData data
	{
		get { return m_data; }
		set
		{
			m_data = value;
			string[] nos = { value.del_item_01, value.del_item_02, value.del_item_03, value.del_item_04, value.del_item_05 };
			int[] cnts = { value.cnt_01, value.cnt_02, value.cnt_03, value.cnt_04, value.cnt_05 };
			for (int i = 0; i < items.Length; i++)
			{
				ItemData item = i < nos.Length ? ItemSheet.sheet.GetItem(nos[i]) : null;
				items[i].SetActive(item != null && cnts[i] > 0);
				if (item == null)
					continue;
				items[i].data = item;
				items[i].count.text = cnts[i].ToString();
			}
		}
	}
}
