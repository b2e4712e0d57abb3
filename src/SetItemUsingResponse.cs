/*
 * Parses the item-use reply. A failed result leaves both lists null. Otherwise item_info becomes
 * ilist, and boost_info becomes boosts when that key is present.
 */
using System.Collections.Generic;
using Galrarel;

// v4
[Version("v4")]
public class SetItemUsingResponse : ReefResponse
{
	public List<ItemResponse> ilist;
	public List<BoostResponse> boosts;
	
	override protected void FromJson(Dictionary<string, object> json)
	{
		base.FromJson (json);
		if(result == false)
		{
			return;
		}
		
		//item_info
		this.ilist = new List<ItemResponse>();
		// ilist is created even without item_info, so on success callers can read Count without a
		// null check.
		if(json.ContainsKey("item_info") == true)
		{
			List<object> item_info = json.GetList("item_info", false);
			foreach(object temp in item_info)
			{
				ItemResponse data = new ItemResponse();
				data.FromJson(temp as Dictionary<string, object>);
				this.ilist.Add(data);
			}
		}
		
		if(json.ContainsKey("boost_info") == true)
		{
			this.boosts = new List<BoostResponse>();
			List<object> boosts = json.GetList("boost_info", false);
			foreach(object temp in boosts)
			{
				BoostResponse data = new BoostResponse();
				data.FromJson(temp as Dictionary<string, object>);
				this.boosts.Add(data);
			}
		}
	}
}
