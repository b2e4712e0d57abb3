/*
 * Sends the user number, the device id and gachaNo as gacha_id through NetworkManager.GET from the
 * constructor, and parses the reply into GetGachaDescResponse. Nothing on the user changes here.
 * Errors fall back to err_getGachaDesc with the server's error.
 */
using UnityEngine;
using Galrarel;
using Galrarel.Network;

/// <summary>
/// The description image of each gacha; gachaNo -1 asks for every gacha.
/// </summary>
[Version("v4")]
public class GetGachaDescRequest : LoaderRequest<GetGachaDescResponse>
{
    const string ver = "v4";
    const string target = "shop/getShopGachaDesc.php";

    public GetGachaDescRequest(string unum, int gachaNo) : base(ver, target)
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

            return GameString.GetStringFormat("err_getGachaDesc", response.error);
        }
    }
}
