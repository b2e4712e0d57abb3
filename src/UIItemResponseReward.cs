using System.Collections.Generic;

/// <summary>
/// The items a reply handed out (i_list): each with the count it added.
/// </summary>
public class UIItemResponseReward : UIRewardList
{
	public List<ItemResponse> i_list = new List<ItemResponse>();

	public void UpdateList()
	{
		var nos = new List<string>();
		var cnts = new List<int>();
		foreach (var r in i_list)
		{
			nos.Add(r.item_no);
			cnts.Add(r.item_add);
		}
		SetRewards(nos, cnts);
	}
}
