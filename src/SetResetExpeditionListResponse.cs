/*
 * Parses base_info into br; unlike the other responses here it does so even when result is false.
 */
using System.Collections.Generic;
using Galrarel;

[Version("v4")]
public class SetResetExpeditionListResponse : ReefResponse
{
	public BaseResponse br;
	
	override protected void FromJson(Dictionary<string, object> json)
	{
		base.FromJson (json);
		
		br = new BaseResponse ();
		if(json.ContainsKey("base_info"))
		{
			br.FromJson (json.GetTable ("base_info", false));
		}
	}
}
