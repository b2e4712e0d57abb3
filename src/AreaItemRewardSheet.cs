/// <summary>
/// The items clearing an area may give, grouped by AreaData.areaItemRewardNo.
/// </summary>
public class AreaItemRewardSheet : RandomItemGroupSheet
{
    static AreaItemRewardSheet _this;

    private AreaItemRewardSheet() : base( "area_item_reward.txt" )
    {
        _this = this;
    }
    public static AreaItemRewardSheet sheet
    {
        get {
            if ( _this == null ) {
                _this = new AreaItemRewardSheet();
            }
            return _this;
        }
    }
}
