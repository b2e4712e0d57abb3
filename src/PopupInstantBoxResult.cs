using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// What an instant box held once it was used: the items it added.
/// </summary>
[Version("v4")]
public class PopupInstantBoxResult : SystemPopup
{
	public UIItemResponseReward reward;

	public static PopupInstantBoxResult Show(List<ItemResponse> list)
	{
		PopupInstantBoxResult popup = Show<PopupInstantBoxResult>("popup instant box result");
		popup.reward.i_list = new List<ItemResponse>();
		for (int i = 0; i < list.Count; i++)
		{
			if (list[i].item_add > 0) popup.reward.i_list.Add(list[i]);
		}
		popup.reward.UpdateList();
		return popup;
	}

	public void OnClickOk()
	{
		Reef.user.inventory.UseBaseMoneyItems();
		Destroy(gameObject);
	}

	public override bool OnEscape()
	{
		OnClickOk();
		return true;
	}
}
