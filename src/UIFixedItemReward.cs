/// <summary>
/// The items of a fixed reward row (FixItemRewardSheet), shown as soon as its number is set.
/// </summary>
public class UIFixedItemReward : UIRewardList
{
	string m_no;
	public string fixedItemNo
	{
		get { return m_no; }
		set
		{
			m_no = value;
			SetRewards(FixItemRewardSheet.sheet.GetItem(value));
		}
	}
}
