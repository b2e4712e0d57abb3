/*
 * Parses the exp reply's base_info into br. br is an empty BaseResponse when that key is missing
 * and null when the result failed.
 */
using System.Collections.Generic;
using Galrarel;

[Version("v4")]
public class SetPlayerExpResponse : ReefResponse
{
	public BaseResponse br;
	
	override protected void FromJson(Dictionary<string, object> json)
	{
		base.FromJson (json);
		if(result == false)
		{
			return;
		}
		
		br = new BaseResponse ();
		if(json.ContainsKey("base_info"))
		{
			Dictionary<string, object> json2 = json.GetTable ("base_info", false);
			br.FromJson (json2);
		}
	}
}
