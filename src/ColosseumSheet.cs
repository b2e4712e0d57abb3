/*
 * Lazily created singleton that loads colosseum settings from colosseum_info.txt, keyed by class
 * number.
 */
using Galrarel;

public class ColosseumSheet : DataBox<int, ColosseumData>
{
  private static ColosseumSheet _this = null;
  ColosseumSheet() : base("colosseum_info.txt")
  {
    _this = this;
	}
  
  public static ColosseumSheet sheet
	{
		get
		{
      if (_this == null)
      {
        _this = new ColosseumSheet();
      }
			return _this;
		}
	}
}
