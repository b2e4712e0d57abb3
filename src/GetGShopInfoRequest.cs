/*
 * Sends the user number and the device id through NetworkManager.GET from the constructor, and
 * parses the reply into GetGShopInfoResponse. OnSuccess is not overridden, so nothing on the user
 * changes here and callers read the list from the response. Errors fall back to err_getGShopInfo
 * with the server's error.
 */
using UnityEngine;
using Galrarel;
using Galrarel.Network;

/// <summary>
/// The gacha draws on sale; setBuyShopGacha buys one by its gacha_id.
/// </summary>
[Version("v4")]
public class GetGShopInfoRequest : LoaderRequest<GetGShopInfoResponse>
{
    const string ver = "v4";
    const string target = "shop/getShopGachaList.php";

    public GetGShopInfoRequest(string unum) : base(ver, target)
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

            return GameString.GetStringFormat("err_getGShopInfo", response.error);
        }
    }
}
