/*
 * Sends the user number and the device id through NetworkManager.GET from the constructor, and
 * parses the reply into GetLoginStampResponse. OnSuccess is not overridden, so callers read
 * stampList from the response. Errors fall back to err_getLoginStamp with the server's error.
 */
using UnityEngine;
using Galrarel;
using Galrarel.Network;

/// <summary>
/// The month's login-stamp rewards, one entry per day; nothing on the user changes.
/// </summary>
[Version("v4")]
public class GetLoginStampRequest : LoaderRequest<GetLoginStampResponse>
{
    const string ver = "v4";
    const string target = "stemp/getLoginStemp.php";

    public GetLoginStampRequest(string unum) : base(ver, target)
    {
        var uri = target
            .SetParam("u_num", unum)
            .AddParam("udid", SystemInfo.deviceUniqueIdentifier);

        NetworkManager.GET(this, uri, ver);
    }

    public override string displayError
    {
        get
        {
            string display = base.displayError;
            if (!string.IsNullOrEmpty(display))
                return display;

            return GameString.GetStringFormat("err_getLoginStamp", response.error);
        }
    }
}
