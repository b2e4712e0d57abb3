/*
 * Builds list from the boost_info array of a successful reply, creating one BoostResponse per
 * element and letting it fill itself. list stays null if the result failed.
 */
using System.Collections.Generic;
using Galrarel;

[Version("v4")]
public class GetBoostResponse : ReefResponse
{
	public List<BoostResponse> list;

    protected override void FromJson(Dictionary<string, object> json)
	{
		base.FromJson(json);

		// 오브젝트의 초기화
        if (result == false)
        {
			return;
		}
		
		this.list = new List<BoostResponse>();
		
		List<object> list = json.GetList("boost_info", false);
		foreach(object component in list)
        {
			var item = new BoostResponse();
			item.FromJson(component as Dictionary<string, object>);
			this.list.Add(item);
		}
    }
	
}
