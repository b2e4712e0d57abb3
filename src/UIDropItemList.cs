/// <summary>
/// The fixed drops of a dungeon, shown on the week reward popup.
/// </summary>
public class UIDropItemList : UIRewardList
{
	public void UpdateList(FixItemRewardData data)
	{
		SetRewards(data);
	}
}
