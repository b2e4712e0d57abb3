/*
 * Parses expedition entries. On success expeditions is created, and it is filled from
 * expedition_info only when that key exists, so a reply without the key gives an empty list. Each
 * ExpeditionResponse copies expedition_no, mission_no as a string, s_dtm and e_dtm from keys of
 * the same names.
 */
using System.Collections.Generic;
using Galrarel;

[Version("v4")]
public class ExpeditionResponse {	
	public int expedition_no;
    public string mission_no;
    public int s_dtm;
    public int e_dtm;

    public ExpeditionResponse() { }

    public void FromJson(Dictionary<string,object> json)
    {  
        expedition_no = json.GetInt("expedition_no",true);
        mission_no = json.GetString("mission_no",true);
        s_dtm = json.GetInt("s_dtm",true);
        e_dtm = json.GetInt("e_dtm",true);
    }     
}

[Version("v4")]
public class GetExpeditionInfoResponse : ReefResponse
{
    public List<ExpeditionResponse> expeditions;
	
    protected override void FromJson(Dictionary<string, object> json)
    {
		base.FromJson(json);

		// 오브젝트의 초기화
        if (result == false)
        {
			return;
		}

        expeditions = new List<ExpeditionResponse>();

		if(json.ContainsKey("expedition_info") == true){
            List<object> exInfo = json.GetList("expedition_info", false);
		
            foreach(object component in exInfo)
            {
                var item = new ExpeditionResponse();
                item.FromJson(component as Dictionary<string, object>);
                expeditions.Add(item);
            }
        }		
    }
}
