/*
 * Asks the server for a store key for one purchase. The constructor sends the user number, device
 * id, platform code, shop number and order value. If the base class gives no failure message, the
 * err_getstorekey string with the server's error is used.
 */
using UnityEngine;
using Galrarel.Network;
using Galrarel;

[Version("v4")]
public class GetStoreKeyRequest : LoaderRequest<GetStoreKeyResponse>
{
    const string ver    = "v4";
    const string target = "shop/getStoreKey.php";

    string unum;
    string udid;

    public GetStoreKeyRequest(string unum, int type, string shop_no, int order) : base(ver, target)
    {
        this.unum = unum;

        var uri = target
                .SetParam("u_num", this.unum)
                .AddParam("udid", SystemInfo.deviceUniqueIdentifier)
                .AddParam("platform", type)
                .AddParam("shop_no", shop_no)
                .AddParam("order", order);

        NetworkManager.GET(this, uri, ver);
    }

    public override string displayError
    {
        get
        {
            string display = base.displayError;

            if(!string.IsNullOrEmpty(display))
                return display;

			return GameString.GetStringFormat("err_getstorekey", response.error);
        }
    }
}
