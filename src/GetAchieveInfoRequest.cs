/*
 * Fetches achievement progress for a user, optionally narrowed by achievement number, type and
 * group. Each parsed entry is then passed to the user's achieveMgr.
 */
using UnityEngine;
using Galrarel;
using Galrarel.Network;

[Version("v4")]
public class GetAchieveInfoRequest : LoaderRequest<GetAchieveInfoResponse>
{
    const string ver = "v4";
    const string target = "/quest/getAchieveInfo.php";

    string unum;

    public GetAchieveInfoRequest(string unum, int achieve_no, int type, int group) : base(ver, target)
    {

        this.unum = unum;

        // 리퀘스트 생성

        string input = target
			.SetParam("u_num", this.unum)
			.AddParam("udid", SystemInfo.deviceUniqueIdentifier);
            
        // Zero or negative filters are left out. For example, achieve_no 0, type 3 and group 0
        // send only type=3 alongside u_num and udid.
        if(achieve_no > 0){
            // AddParam returns the extended string, so the result must be assigned back or the
            // parameter is lost.
            input = input.AddParam("achieve", achieve_no);
        }   
        
        if(type > 0){
            input = input.AddParam("type", type);
        }   
        
        if(group > 0){
            input = input.AddParam("group", group);
        }   
        
        NetworkManager.GET(this, input, ver);
		

    }

    protected override void OnSuccess()
    {

        base.OnSuccess();

        User player = Reef.user;
		
		int maxCount = response.a_list.Count;
		for(int i = 0; i < maxCount; i++)
		{
            AchieveResponse achieveResponse = response.a_list[i];
			// Entries are applied in server order with false as the second argument. The list is
			// the one GetAchieveInfoResponse built from achieve_info.
			player.achieveMgr.UpdateAchieveList(achieveResponse, false);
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
            return GameString.GetStringFormat("err_getAchieveInfo", response.error);
        }
    }

}
