/// <summary>
/// Open once the player has taken the reward of the achievement (trophy) numbered values[0].
/// The spelling is the one OpenLimit.GetOpenLimit uses.
/// </summary>
public class OpenLimitThrophy : OpenLimit
{
    private int achieveNo;

    public OpenLimitThrophy(OpenLimitGroupData data) : base(data)
    {
        achieveNo = int.Parse(data.values[0]);
    }

    public override bool isOpen
    {
        get
        {
            AchieveItem item = Reef.user.achieveMgr.GetItem(achieveNo);
            return item != null && item.isRewarded;
        }
    }
}
