/*
 * Parses the mailbox claim reply into post_list and item_list. Each list is filled from its key
 * when present and left empty otherwise; both stay null on a failed result.
 */
using System.Collections.Generic;
using Galrarel;

// v4
[Version("v4")]
public class SetPostInfoResponse : ReefResponse
{
	public List<PostResponse> post_list;
	public List<ItemResponse> item_list;
	
	override protected void FromJson(Dictionary<string, object> json)
	{
		base.FromJson (json);
		if(result == false)
		{
			return;
		}
		
		// Both lists are created before their key checks, so after a successful parse OnSuccess
		// can count on them being non-null.
		post_list = new List<PostResponse> ();
		if(json.ContainsKey("post_info"))
		{
			List<object> post_info = json.GetList ("post_info", false);
			foreach(object temp in post_info)
			{
				PostResponse data = new PostResponse ();
				data.FromJson (temp as Dictionary<string, object>);
				post_list.Add (data);
			}
		}
		
		item_list = new List<ItemResponse>();
		if(json.ContainsKey("item_info") == true)
		{
			List<object> item_info = json.GetList("item_info", false);
			foreach(object temp in item_info)
			{
				ItemResponse data = new ItemResponse();
				data.FromJson(temp as Dictionary<string, object>);
				item_list.Add(data);
			}
		}
	}
}
