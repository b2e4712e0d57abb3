/*
 * Parses the box-start reply into five BoxResponse objects built from the first box_info entry.
 * boxes stays null on a failed result or when that entry is not a table.
 */
using System.Collections.Generic;
using Galrarel;

// v4
[Version("v4")]
public class SetOpenBoxStartResponse : ReefResponse
{
	public List<BoxResponse> boxes;

	override protected void FromJson(Dictionary<string, object> json)
	{
		base.FromJson (json);
		if(result == false)
		{
			return;
		}
		
		Dictionary<string, object> json2 = json.GetList ("box_info", false) [0] as Dictionary<string, object>;
		if (json2 == null) {
			return;
		}

		boxes = new List<BoxResponse> ();
		for (int i = 0; i < 5; i++) {
			BoxResponse data = new BoxResponse (i);
			data.FromJson (json2);
			boxes.Add (data);
		}
	}
}
