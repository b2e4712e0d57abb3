/*
 * Popup that lists the items gained from a server response, with a caller-supplied title and
 * message. Every close path goes through OnClose.
 */
using System.Collections.Generic;
using TMPro;

public class PopupItemResponseReward : SystemPopup
{
	public UIItemResponseReward reward;
	public TextMeshProUGUI title;
	public TextMeshProUGUI msg;
	public System.Action onClose;

	public static PopupItemResponseReward ShowPopup(List<ItemResponse> list, string title, string msg)
	{
		PopupItemResponseReward popup = Show<PopupItemResponseReward>("popup item response reward");
		popup.Init(list, title, msg);
		return popup;
	}

	/// <summary>
	/// Only entries with a positive item_add are shown: responses with item_add 2, 0 and 5 display
	/// two entries.
	/// </summary>
	void Init(List<ItemResponse> list, string title, string msg)
	{
		reward.i_list = new List<ItemResponse>();
		for (int i = 0, max = list.Count; i < max; ++i)
		{
			if (list[i].item_add > 0)
			{
				reward.i_list.Add(list[i]);
			}
		}
		reward.UpdateList();
		this.title.text = title;
		this.msg.text = msg;
	}

	public void OnClickOk()
	{
		OnClose();
	}

	public void OnClickCancel()
	{
		OnClose();
	}

	/// <summary>
	/// Base money items are used before onClose runs, then the popup destroys itself.
	/// </summary>
	public void OnClose()
	{
		Reef.user.inventory.UseBaseMoneyItems();
		if (onClose != null)
		{
			onClose();
		}
		Destroy(gameObject);
	}

	public override bool OnEscape()
	{
		OnClose();
		return true;
	}
}
