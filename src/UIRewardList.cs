using System.Collections.Generic;

/// <summary>
/// Shared part of the reward lists: one UIItemDataSlot per rewarded item with its count; item
/// "0" or a count of 0 is an empty place and is left out.
/// </summary>
public class UIRewardList : UIList
{
	protected void SetRewards(List<string> nos, List<int> cnts)
	{
		var datas = new List<ItemData>();
		var counts = new List<int>();
		for (int i = 0; i < nos.Count; i++)
		{
			ItemData data = ItemSheet.sheet.GetItem(nos[i]);
			if (data == null || cnts[i] <= 0)
				continue;
			datas.Add(data);
			counts.Add(cnts[i]);
		}
		var slots = grid.Build<UIItemDataSlot>(datas.Count);
		for (int i = 0; i < slots.Count; i++)
		{
			slots[i].SetActive(i < datas.Count);
			if (i >= datas.Count)
				continue;
			slots[i].data = datas[i];
			slots[i].count.text = string.Format("x{0:#,0}", counts[i]);
		}
		loaded = true;
	}

	protected void SetRewards(FixItemRewardData data)
	{
		if (data == null)
		{
			SetRewards(new List<string>(), new List<int>());
			return;
		}
		SetRewards(new List<string> { data.item_01, data.item_02, data.item_03 }, new List<int> { data.cnt_01, data.cnt_02, data.cnt_03 });
	}
}
