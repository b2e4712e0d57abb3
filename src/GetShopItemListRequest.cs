/*
 * Sends the GET for one shop's goods as soon as it is constructed, with unum, the device id and
 * shopNo on the query; GetShopItemListResponse reads the reply.
 */
using UnityEngine;
using Galrarel;
using Galrarel.Network;

/// <summary>
/// The goods of one shop, each with the price setBuyShopItem charges.
/// </summary>
[Version("v4")]
public class GetShopItemListRequest : LoaderRequest<GetShopItemListResponse>
{
    const string ver = "v4";
    const string target = "shop/getShopItemList.php";

    public GetShopItemListRequest(string unum, int shopNo) : base(ver, target)
    {
        var uri = target
            .SetParam("u_num", unum)
            .AddParam("udid", SystemInfo.deviceUniqueIdentifier)
            .AddParam("shop_no", shopNo);

        NetworkManager.GET(this, uri, ver);
    }

    public override string displayError
    {
        get
        {
            string display = base.displayError;
            if (!string.IsNullOrEmpty(display))
                return display;

            // Used only when the base class gives no message; the server's error is filled into
            // the shop-goods error string.
            return GameString.GetStringFormat("err_getShopItemList", response.error);
        }
    }
}
