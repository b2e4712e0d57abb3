/*
 * Parses the box-end reply. The first box_info entry is read five times into BoxResponse objects
 * numbered 0 to 4, and item_info becomes the items list.
 */
using System.Collections.Generic;
using Galrarel;

// v4
[Version("v4")]
public class SetOpenBoxEndResponse : ReefResponse
{
	public List<BoxResponse> boxes;
	public List<ItemResponse> items;
	
	override protected void FromJson(Dictionary<string, object> json)
	{
		base.FromJson (json);
		if(result == false)
		{
			return;
		}
		
		boxes = new List<BoxResponse> ();
		Dictionary<string, object> json2 = json.GetList ("box_info", false) [0] as Dictionary<string, object>;
		if (json2 != null) {
			// All five objects are given the same json2 table; only the constructor index differs
			// between them.
			for (int i = 0; i < 5; i++) {
				BoxResponse data = new BoxResponse (i);
				data.FromJson (json2);
				boxes.Add (data);
			}
		}
		
		items = new List<ItemResponse> ();
		List<object> item_info = json.GetList ("item_info", false);
		foreach (object temp in item_info) {
			ItemResponse data = new ItemResponse ();
			data.FromJson (temp as Dictionary<string, object>);
			items.Add (data);
		}
	}
}
