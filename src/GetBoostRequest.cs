/*
 * Requests the user's boost info. On success, every BoostResponse parsed by GetBoostResponse is
 * passed to Reef.user.SetBoost in list order.
 */
using UnityEngine;
using Galrarel;
using Galrarel.Network;

public class GetBoostRequest : LoaderRequest<GetBoostResponse>
{
    const string ver = "v4";
    const string target = "boost/getBoostInfo.php";

    string unum;
	string udid;

    public GetBoostRequest(string unum) : base(ver, target)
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
        
		// An empty boost_info array means SetBoost is never called, so nothing on the user
		// changes.
		foreach (var boost in response.list)
		{
			Reef.user.SetBoost(boost);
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
            return GameString.GetStringFormat("err_getboost", response.error);
        }
    }

}
