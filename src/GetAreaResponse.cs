/*
 * Builds list from the area_info array of a successful reply, with one AreaResponse per element
 * filling itself from its dictionary. On a failed result list stays null.
 */
using System.Collections.Generic;
using Galrarel;

[Version("v4")]
public class GetAreaResponse : ReefResponse
{
	public List<AreaResponse> list;

    protected override void FromJson(Dictionary<string, object> json)
	{
        
		base.FromJson(json);
		
		// 오브젝트의 초기화
        if (result == false)
        {
			return;
		}

        this.list = new List<AreaResponse>();
		
		List<object> list = json.GetList("area_info", false);
		foreach(object component in list)
        {
			var area = new AreaResponse();
			area.FromJson(component as Dictionary<string, object>);
			this.list.Add(area);
		}
		
		
    }
	
}
