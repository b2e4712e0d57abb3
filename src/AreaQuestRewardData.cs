/*
 * One reward row keyed by area number: the first column is the area number and the second is its
 * fixed item reward text.
 */
using UnityEngine;

using Galrarel;

public class AreaQuestRewardData : IBaseData<string>
{
  public string area_no;
  public string fixed_item_reward;
  
  public string[] items
  {
    set
    {
      int index = 0;
      this.area_no = value[index++];
      this.fixed_item_reward = value[index++];
    }
  }
  
  public string no
  {
    get { return this.area_no; }
  }
}
