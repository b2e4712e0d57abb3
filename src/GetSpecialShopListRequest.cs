/*
 * Loads the special shop item list for a user at a given shop level. Once the request succeeds, it
 * copies the shop's reset time and reset count from the response's base info into the shared user
 * state.
 */
using UnityEngine;
using Galrarel.Network;
using Galrarel;

[Version("v4")]
public class GetSpecialShopListRequest : LoaderRequest<GetSpecialShopListResponse>
{
    const string ver    = "v4";
    const string target = "shop/getSpecialItemList.php";

    string unum;

    public GetSpecialShopListRequest(string unum, int shopLv) : base(ver, target)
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
        // These copies run after the base success handling, so later reads of Reef.user see the
        // values from this response.
        Reef.user.lastSpecialShopReset = response.br.special_create_dtm;
        Reef.user.specialResetCnt = response.br.special_reset_cnt;
    }

    public override string displayError
    {
        get
        {
            string display = base.displayError;

            if(!string.IsNullOrEmpty(display))
                return display;

			return GameString.GetStringFormat("err_getSpecialShopList", response.error);
        }
    }
}
