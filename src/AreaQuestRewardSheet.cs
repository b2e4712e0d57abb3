/*
 * Lazily created singleton that loads area reward rows from area_mission_reward.txt into a DataBox
 * keyed by each row's area number.
 */
using Galrarel;

public class AreaQuestRewardSheet : DataBox<string, AreaQuestRewardData>
{
  private static AreaQuestRewardSheet _this = null;
  
  AreaQuestRewardSheet(): base("area_mission_reward.txt")
  {
    _this = this;
  }
  
  public static AreaQuestRewardSheet sheet
  {
    get
    {
      if (_this == null)
      {
        _this = new AreaQuestRewardSheet();
      }
      return _this;
    }
  }
}
