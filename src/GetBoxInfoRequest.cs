/*
 * Requests the user's reward box info and copies selected boxes from GetBoxInfoResponse into
 * user.boxes.
 */
using UnityEngine;
using Galrarel;
using Galrarel.Network;

[Version("v4")]
public class GetBoxInfoRequest : LoaderRequest<GetBoxInfoResponse>
{
    const string ver = "v4";
    const string target = "box/getBoxInfo.php";

    string unum;
	string udid;

    public GetBoxInfoRequest(string unum) : base(ver, target)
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
		
        var user = Reef.user;
        
		// 보상 상자는 필요한 부분만 업데이트 한다.
		var maxCount = response.boxes.Count;
		// Starts at index 1, so of the five boxes built by GetBoxInfoResponse only boxes 1 to 4
		// reach SetBox. Box 0 is left as it is.
		for (int i = 1; i < maxCount; i++)
		{
			user.boxes.SetBox(response.boxes[i]);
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
            return GameString.GetStringFormat("err_getboxinfo", response.error);
        }
    }

}
