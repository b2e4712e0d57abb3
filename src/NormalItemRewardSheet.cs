/// <summary>
/// The items a battle may drop, grouped by AreaData.normalItemRewardNo.
/// </summary>
public class NormalItemRewardSheet : RandomItemGroupSheet
{
    static NormalItemRewardSheet _this;

    private NormalItemRewardSheet() : base( "normal_item_reward.txt" )
    {
        _this = this;
    }
    public static NormalItemRewardSheet sheet
    {
        get {
            if ( _this == null ) {
                _this = new NormalItemRewardSheet();
            }
            return _this;
        }
    }
}
