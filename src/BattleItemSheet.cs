/*
 * Lazily created singleton that loads battle item rows from battle_item_info.txt, keyed by item
 * number.
 */
using Galrarel;

public class BattleItemSheet : DataBox<string, BattleItemData>
{
  private static BattleItemSheet _this = null;
  BattleItemSheet() : base("battle_item_info.txt")
  {
    _this = this;
	}
  
  public static BattleItemSheet sheet
	{
		get
		{
      if (_this == null)
      {
        _this = new BattleItemSheet();
      }
			return _this;
		}
	}
}
