/*
 * Requests another player's colosseum data, sending the caller's u_num, the device identifier and
 * target_u_num. There is no OnSuccess override, so the PvpUserData built by
 * GetColosseumTargetUserInfoResponse stays on the response for the caller. Failures show the base
 * message or the formatted err_getColosseumTargetInfo text.
 */
using UnityEngine;
using Galrarel;
using Galrarel.Network;

public class GetColosseumTargetUserInfoRequest : LoaderRequest<GetColosseumTargetUserInfoResponse>
{
	const string ver = "v4";
	const string target = "/colosseum/getColosseumTargetInfo.php";

    string u_num;
	string udid;
	string target_u_num;

	public GetColosseumTargetUserInfoRequest(string u_num, string target_u_num) : base(ver, target)
    {

        this.u_num = u_num;
		this.target_u_num = target_u_num;

        string input = target
			.SetParam("u_num", this.u_num)			
			.AddParam("udid", SystemInfo.deviceUniqueIdentifier)
			.AddParam("target_u_num", this.target_u_num);
        NetworkManager.GET(this, input, ver);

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
            return GameString.GetStringFormat("err_getColosseumTargetInfo", response.error);
        }
    }
}
