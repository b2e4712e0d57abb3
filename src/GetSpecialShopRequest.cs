/*
 * Requests the special shop data for a user at a given shop level. The constructor passes the
 * query to NetworkManager.GET, success handling adds nothing to the base class, and displayError
 * falls back to the err_getSpecialShop string with the server's error.
 */
using UnityEngine;
using Galrarel.Network;
using Galrarel;

[Version("v4")]
public class GetSpecialShopRequest : LoaderRequest<GetSpecialShopResponse>
{
    const string ver    = "v4";
    const string target = "shop/getSpecialShopList.php";

    string unum;

    /// <summary>
    /// shopLv goes out as the shop_lv parameter, next to the user number and device id.
    /// </summary>
    public GetSpecialShopRequest(string unum, int shopLv) : base(ver, target)
    {
        this.unum = unum;

        var uri = target
            .SetParam("u_num", this.unum)
            .AddParam("udid", SystemInfo.deviceUniqueIdentifier)
            .AddParam("shop_lv", shopLv);

        NetworkManager.GET(this, uri, ver);
    }

    protected override void OnSuccess()
    {
        base.OnSuccess();
    }

    public override string displayError
    {
        get
        {
            string display = base.displayError;

            if(!string.IsNullOrEmpty(display))
                return display;

			return GameString.GetStringFormat("err_getSpecialShop", response.error);
        }
    }
}
