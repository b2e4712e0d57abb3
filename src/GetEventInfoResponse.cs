/*
 * Parses event banners. On success an empty e_list is created, and it is filled with one
 * EventInfoResponse per element when res_event_banner_list is present. Each EventInfoResponse
 * copies its fields from differently named keys, such as order_by into order and a_type into
 * linkType, and isEnd compares the end time with RealTime.second.
 */
using System.Collections.Generic;
using Galrarel;

[Version("v4")]
public class EventInfoResponse {	
	public int banner_no;
	public int order;
	public int bannerType;
	public string url1;
	public string url2;
	public int linkType;
	public int param1;
	public int param2;
	public int param3;
	public int s_dtm;
	public int e_dtm;
    public EventInfoResponse() { }
	
	public void FromJson(Dictionary<string,object> json)
	{  
		banner_no = json.GetInt("banner_no", true);
        order		= json.GetInt("order_by", true);	
        bannerType	= json.GetInt("banner_type", true);
        url1		= json.GetString("url_1", true);
        url2		= json.GetString("url_2", true);
        linkType	= json.GetInt("a_type", true);
        param1 	= json.GetInt("param_1", true);
        param2 	= json.GetInt("param_2", true);
        param3 	= json.GetInt("param_3", true);
        s_dtm		= json.GetInt("start_dtm", true);
        e_dtm		= json.GetInt("end_dtm", true);
				
	}
	
	/// <summary>
	/// Becomes true from the end second itself: with e_dtm 1000, it is false at 999 and true at
	/// 1000.
	/// </summary>
	public bool isEnd { get { return (e_dtm <= RealTime.second); }}
	
}

[Version("v4")]
public class GetEventInfoResponse : ReefResponse
{
	public List<EventInfoResponse> e_list;
	
    protected override void FromJson(Dictionary<string, object> json)
    {
		base.FromJson(json);

		// 오브젝트의 초기화
        if (result == false)
        {
			return;
		}

        e_list = new List<EventInfoResponse>();
		
		// e_list is created before this check, so a successful reply without the key yields an
		// empty list rather than null, and the request's loop runs zero times.
		if(json.ContainsKey("res_event_banner_list") == false){
			return;
		}
		List<object> eList = json.GetList("res_event_banner_list", false);
		foreach(object component in eList)
        {
			var item = new EventInfoResponse();
			item.FromJson(component as Dictionary<string, object>);
			e_list.Add(item);
		}
		
    }
	
}
