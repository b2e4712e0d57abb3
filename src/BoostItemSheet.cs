/*
 * Lazily created singleton that loads boost item rows from field_item_info.txt, keyed by item
 * number.
 */
using Galrarel;


public class BoostItemSheet : DataBox<string, BoostItemData>
{
  private static BoostItemSheet _this = null;
  BoostItemSheet() : base("field_item_info.txt")
  {
    _this = this;
	}
  
  public static BoostItemSheet sheet
	{
		get
		{
      if (_this == null)
      {
        _this = new BoostItemSheet();
      }
			return _this;
		}
	}
}
