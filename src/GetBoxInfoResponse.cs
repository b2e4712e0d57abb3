/*
 * Reads the first element of the box_info list as a single dictionary and builds five BoxResponse
 * objects from it. Each object gets its index, 0 to 4, before parsing that same dictionary.
 */
using System.Collections.Generic;
using Galrarel;

[Version("v4")]
public class GetBoxInfoResponse : ReefResponse 
{
	public List<BoxResponse> boxes;
	
    protected override void FromJson(Dictionary<string, object> json)
    {
		base.FromJson(json);

		// 오브젝트의 초기화
        if (result == false)
        {
			return;
		}
		
		var boxInfo = json.GetList("box_info", false)[0] as Dictionary<string, object>;
		// If that element is not a dictionary, boxes stays null.
		if(boxInfo == null){
			return;
		}
		
		const int boxMaxCount = 5;
		boxes = new List<BoxResponse>();
		for(int i = 0; i < boxMaxCount; i++)
		{
			var box = new BoxResponse(i);
			box.FromJson(boxInfo);
			boxes.Add(box);
		}
		
		
	}
}
