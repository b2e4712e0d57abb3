/*
 * Turns the achieve_info list of a successful reply into AchieveResponse objects. Each element
 * goes to AchieveResponse.FromJson, which copies five integer fields. For a null input, such as an
 * element that is not a dictionary, it returns false without setting anything.
 */
using System.Collections.Generic;
using Galrarel;

[Version("v4")]
public class AchieveResponse
{
	public int		achieve;
	public int		type;
	public int		group;
	public int    	goal_ing;
	public int    	reward_yn;
		
    public AchieveResponse() { }
	
	public bool FromJson(Dictionary<string,object> json)
	{	
	    if (json == null) { return false; }

        achieve		= json.GetInt("achieve", true);
        type		= json.GetInt("type", true);
        group  	    = json.GetInt("group", true);
        goal_ing    = json.GetInt("goal_ing", true);
        reward_yn 	= json.GetInt("reward_yn", true);
	   return true;
	}
}

[Version("v4")]
public class GetAchieveInfoResponse : ReefResponse
{
	public List<AchieveResponse> a_list;

    protected override void FromJson(Dictionary<string, object> json)
	{
		base.FromJson(json);
		
		// 오브젝트의 초기화
        if (result == false)
        {
			return;
		}

		// a_list is only created on a successful result, so it stays null when result is false.
		a_list = new List<AchieveResponse>();
		
		List<object> list = json.GetList("achieve_info", false);
		foreach(object component in list)
        {
			var achieveResponse = new AchieveResponse();
			// The bool returned here is ignored, so an element that failed to parse is still added
			// with all fields at zero.
			achieveResponse.FromJson(component as Dictionary<string, object>);
			a_list.Add(achieveResponse);
		}
		
    }
	
}
