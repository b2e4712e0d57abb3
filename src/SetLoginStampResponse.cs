/*
 * Parses the stamp reply into the reward item list and base info, leaving both null when the
 * result failed.
 */
using System.Collections.Generic;
using Galrarel;

// v4
[Version("v4")]
public class SetLoginStampResponse : ReefResponse
{
	public List<ItemResponse> i_list;
	public BaseResponse br;
	
	override protected void FromJson(Dictionary<string, object> json)
	{
		base.FromJson (json);
		if(result == false)
		{
			return;
		}
		
		i_list = new List<ItemResponse>();
		if(json.ContainsKey("item_info") == true)
		{
			List<object> item_info = json.GetList("item_info", false);
			foreach(object temp in item_info)
			{
				ItemResponse data = new ItemResponse();
				data.FromJson(temp as Dictionary<string, object>);
				i_list.Add(data);
			}
		}
		
		// br is created before the key check, so a missing base_info gives an empty BaseResponse
		// rather than null.
		br = new BaseResponse ();
		if(json.ContainsKey("base_info"))
		{
			Dictionary<string, object> json2 = json.GetTable ("base_info", false);
			br.FromJson (json2);
		}
			
	}
}
