/*
 * Shows the reward for a fixed item number with a given title and message. OK, cancel and the back
 * key all go through OnClose, which calls UseBaseMoneyItems on the inventory before destroying the
 * popup.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class PopupFixedItemReward : SystemPopup
{
	public UIFixedItemReward	reward;
	public TextMeshProUGUI		title;
	public TextMeshProUGUI		msg;

	public static PopupFixedItemReward ShowPopup(string fixedItemNo, string title, string msg)
	{
		PopupFixedItemReward popup = Show<PopupFixedItemReward>("popup fixed item reward");
		popup.Init(fixedItemNo, title, msg);
		return popup;
	}

	void Init(string fixedItemNo, string title, string msg)
	{
		this.reward.fixedItemNo = fixedItemNo;
		this.title.text = title;
		this.msg.text = msg;
	}

	public new void OnClickOk()
	{
		OnClose();
	}

    public void OnClickCancel()
    {
        OnClose();
    }

    public void OnClose()
	{
		Reef.user.inventory.UseBaseMoneyItems();
		Destroy(gameObject);
	}

	public override bool OnEscape()
	{
		OnClose();
		return true;
	}
}
