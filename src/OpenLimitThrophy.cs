using Galrarel;

/// <summary>
/// An open limit met by a trophy: the achievement numbered in values[0] must be cleared or
/// rewarded.
/// </summary>
public class OpenLimitThrophy : OpenLimit
{
	int achieve;

	public OpenLimitThrophy(OpenLimitGroupData data) : base(data)
	{
		achieve = int.Parse(data.values[0]);
	}

	public override bool isOpen
	{
		get
		{
			AchieveItem item = Reef.user.achieveMgr.GetItem(achieve);
			return item != null && (item.isClear || item.isRewarded);
		}
	}

	public override string ToString()
	{
		return GameString.GetStringFormat("form_limit_trophy", GameString.GetString("achieve_name_" + achieve));
	}
}
