/*
 * Sends the GET for the open shops as soon as it is constructed, with unum and the device id on
 * the query.
 */
using UnityEngine;
using Galrarel;
using Galrarel.Network;

/// <summary>
/// The numbers of the shops open to the user.
/// </summary>
[Version("v4")]
public class GetShopListRequest : LoaderRequest<GetShopListResponse>
{
    const string ver = "v4";
    const string target = "shop/getShopList.php";

    public GetShopListRequest(string unum) : base(ver, target)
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

            // Used only when the base class gives no message; the server's error fills the
            // shop-list error string.
            return GameString.GetStringFormat("err_getShopList", response.error);
        }
    }
}
