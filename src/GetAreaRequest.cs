/*
 * Fetches the user's area info and records each area in user.record through InitArea, one call per
 * area.
 */
using UnityEngine;
using Galrarel;
using Galrarel.Network;

[Version("v4")]
public class GetAreaRequest : LoaderRequest<GetAreaResponse>
{
    const string ver = "v4";
    const string target = "area/getAreaInfo.php";

    string unum;
	string udid;

    public GetAreaRequest(string unum) : base(ver, target)
    {

        this.unum = unum;

        // 리퀘스트 생성

        var input = target
			.SetParam("u_num", this.unum)			
			.AddParam("udid", SystemInfo.deviceUniqueIdentifier);
        NetworkManager.GET(this, input, ver);

    }
	
    protected override void OnSuccess()
    {
	    base.OnSuccess();
		
        User user = Reef.user;
        
        // The order matters because InitArea runs in list order. With ano values 1, 2 and 3, a
        // forced tutorial visits 3, 2, 1; otherwise it visits 1, 2, 3.
        if(Reef.user.tutorialMgr.isForce == true)
		{
		    // The descending comparison swaps a and b: b.ano.CompareTo(a.ano).
		    response.list.Sort((AreaResponse a, AreaResponse b)=>{
                return b.ano.CompareTo(a.ano);
            });
		}
		else
		{
			// 정렬.
			response.list.Sort((AreaResponse a, AreaResponse b)=>{
		        return a.ano.CompareTo(b.ano);
		    });			
		}
        
		int maxCount = response.list.Count;
		
		for(int i = 0; i < maxCount; i++)
		{
            AreaResponse area = response.list[i];
			user.record.InitArea(area.ano, area);
        }

    }
	
    public override string displayError
    {
        get
        {
            var overrideError = base.displayError;
            if (string.IsNullOrEmpty(overrideError) == false)
            {
                return overrideError;
            }
            return GameString.GetStringFormat("err_getarea", response.error);
        }
    }

}
