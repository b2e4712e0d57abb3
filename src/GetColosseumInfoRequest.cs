/*
 * Requests the user's colosseum info with u_num and the device identifier. OnSuccess adds nothing
 * to the base handling, so the parsed ColosseumInfo is left on the response for the caller to
 * read.
 */
using UnityEngine;
using Galrarel;
using Galrarel.Network;

public class GetColosseumInfoRequest : LoaderRequest<GetColosseumInfoResponse>
{
	const string ver = "v4";
	const string target = "/colosseum/getColosseumInfo.php";

    string unum;
    public GetColosseumInfoRequest(string unum) : base(ver, target)
    {

        this.unum = unum;

        // 리퀘스트 생성. 

        string input = target
			.SetParam("u_num", this.unum)			
			.AddParam("udid", SystemInfo.deviceUniqueIdentifier);
        NetworkManager.GET(this, input, ver);

    }
	
    protected override void OnSuccess()
    {
        base.OnSuccess();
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
            // Used only when the base class has no message of its own.
            return GameString.GetStringFormat("err_getColosseumInfo", response.error);
        }
    }

}
