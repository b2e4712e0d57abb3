/*
 * Lists the fixed item rewards for one weekday, one reward list per stage. Closing, by OK, Cancel
 * or Escape, also calls UseBaseMoneyItems on the inventory.
 */
using Galrarel;
using Stores;
using TMPro;

public class PopupWeekReward : SystemPopup
{
	public UIDropItemList[] lists;

	public static PopupWeekReward ShowPopup(DayType day)
	{
		var ui = Show<PopupWeekReward>("popup week reward");
		ui.Init(day);
		return ui;
	}

	public void Init(DayType day)
	{
		var size = lists.Length;
		for (int i = 0; i < size; ++i) {
			// Stage numbers start at 1. For example, lists[2] shows the rewards of stage 3 for
			// that day.
			int no = i + 1;
			var wData = WeekDungeonSheet.sheet.GetData(day, no);
			var fdata = FixItemRewardSheet.sheet.GetItem(wData.fixItemRewardNo);
			lists[i].UpdateList(fdata);
		}
	}

	public void OnClickOk()
	{
		OnClickCancel();
	}

	public void OnClickCancel()
	{
		Reef.user.inventory.UseBaseMoneyItems();
		Destroy(gameObject);
	}

	public override bool OnEscape()
	{
		OnClickCancel();
		return true;
	}
}
