/*
 * Sends the user number, the device id and gachaNo as gacha_id through NetworkManager.GET from the
 * constructor, and parses the reply into GetGachaCharResponse. Nothing on the user changes here.
 * Errors fall back to err_getGachaChar with the server's error.
 */
using UnityEngine;
using Galrarel;
using Galrarel.Network;

/// <summary>
/// The characters each gacha can give; gachaNo -1 asks for every gacha.
/// </summary>
[Version("v4")]
public class GetGachaCharRequest : LoaderRequest<GetGachaCharResponse>
{
    const string ver = "v4";
    const string target = "shop/getShopGachaChar.php";

    public GetGachaCharRequest(string unum, int gachaNo) : base(ver, target)
    {
        var uri = target
            .SetParam("u_num", unum)
            .AddParam("udid", SystemInfo.deviceUniqueIdentifier)
            .AddParam("gacha_id", gachaNo);

        NetworkManager.GET(this, uri, ver);
    }

    public override string displayError
    {
        get
        {
            string display = base.displayError;
            if (!string.IsNullOrEmpty(display))
                return display;

            return GameString.GetStringFormat("err_getGachaChar", response.error);
        }
    }
}
