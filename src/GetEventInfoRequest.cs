/*
 * Requests the event banner list. On success, every parsed banner is appended to
 * Reef.user.eventMgr.eventList in server order.
 */
using UnityEngine;
using Galrarel;
using Galrarel.Network;

[Version("v4")]
public class GetEventInfoRequest : LoaderRequest<GetEventInfoResponse>
{
    const string ver = "v4";
    const string target = "shop/getEventBannerList.php";

    string unum;
	string udid;

    public GetEventInfoRequest(string unum) : base(ver, target)
    {

        this.unum = unum;

        var input = target
			.SetParam("u_num", this.unum)			
			.AddParam("udid", SystemInfo.deviceUniqueIdentifier);
        NetworkManager.GET(this, input, ver);

    }

    protected override void OnSuccess()
    {
	    base.OnSuccess();
        
		int maxCount = response.e_list.Count;
		for(int i = 0; i < maxCount; i++)
		{
			// Nothing here clears eventList first, so entries already in it stay and the new ones
			// are added after them.
			Reef.user.eventMgr.eventList.Add(response.e_list[i]);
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
            // The server's error text fills err_getEventInfo only when the base class has no
            // message.
            return GameString.GetStringFormat("err_getEventInfo", response.error);
        }
    }

}
