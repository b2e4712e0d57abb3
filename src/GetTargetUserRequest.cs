/*
 * Fetches another user's profile: the constructor sends the caller's user number and device id
 * together with the target's user number. If the base class gives no message, displayError uses
 * the err_getTargetUserInfo string with the server's error.
 */
using Galrarel;
using Galrarel.Network;
using UnityEngine;

[Version("v4")]
public class GetTargetUserRequest : LoaderRequest<GetTargetUserResponse>
{
    const string ver    = "v4";
    const string target = "etc/getTargetUserInfo.php";

    string unum;
    string target_unum;

    public GetTargetUserRequest(string unum, string target_unum) : base(ver, target)
    {
        this.unum = unum;
        this.target_unum = target_unum;

        var uri = target
                .SetParam("u_num", this.unum)
                .AddParam("udid", SystemInfo.deviceUniqueIdentifier)
                .AddParam("target_u_num", this.target_unum);

        NetworkManager.GET(this, uri, ver);
    }

    protected override void OnSuccess()
    {
        // Adds nothing to the base handling, so the profile stays only in the response object.
        base.OnSuccess();
    }

    public override string displayError
    {
        get
        {
            string display = base.displayError;

            if(!string.IsNullOrEmpty(display))
                return display;

			return GameString.GetStringFormat("err_getTargetUserInfo", response.error);
        }
    }
}
