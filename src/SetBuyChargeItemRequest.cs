/*
 * Buys a shop item by shop number and item number, sending count (default 1) in the GET that the
 * constructor issues. On success it copies level, exp and gold from the returned base_info and
 * sets tp from its two parts.
 */
using PlayFab.ClientModels;
using Stores;
using System;
using Galrarel;
using UnityEngine;

//인벤토리 변경
[Version("v4")]
public class SetBuyChargeItemRequest : LoaderRequest<SetBuyChargeItemResponse>
{
    private const string ver = "v4";
    private const string target = "shop/setBuyChargeItem.php";

    private string unum;
    private string udid;

    public SetBuyChargeItemRequest(string unum, int shop_no, string item_no, int count = 1) : base(ver, target)
    {
        this.unum = unum;

        string dataSource = target.SetParam("u_num", this.unum).AddParam("udid", SystemInfo.deviceUniqueIdentifier)
            .AddParam("shop_no", shop_no).AddParam("item_no", item_no).AddParam("count", count);

        Galrarel.Network.NetworkManager.GET(this, dataSource, ver);
    }

    protected override void OnSuccess()
    {
        base.OnSuccess();
        var user = Reef.user;
        user.level = response.br.level;
        user.exp = response.br.exp;
        user.gold = response.br.gold;
        // tp is the sum of the two server values; for example, eTp 5 and rTp 3 give a tp of 8.
        user.tp = response.br.eTp + response.br.rTp;
    }

    public override string displayError
    {
        get
        {
            // The base class message takes precedence; otherwise the server error fills
            // err_setbuychargeitem.
            string ret = base.displayError;
            if (!string.IsNullOrEmpty(ret))
                return ret;
            return Galrarel.GameString.GetStringFormat("err_setbuychargeitem", response.error);
        }
    }
}
