/*
 * Sends a store purchase to shop/setBuyStore.php with a key and a data string passed through
 * unchanged, issuing the GET from the constructor. On success it only runs the base handling and
 * changes no local user state.
 */
using System;
using PlayFab.ClientModels;
using Stores;
using Galrarel;
using UnityEngine;

//월정액상품 구매 처리
[Version("v4")]
public class SetBuyStoreRequest : LoaderRequest<SetBuyStoreResponse>
{
    private const string ver = "v4";
    private const string target = "shop/setBuyStore.php";

    private string unum;
    private string udid;

    public SetBuyStoreRequest(string unum, string key, string data) : base(ver, target)
    {
        this.unum = unum;

        string dataSource = target.SetParam("u_num", this.unum).AddParam("udid", SystemInfo.deviceUniqueIdentifier).AddParam("key", key).AddParam("data", data);
        Galrarel.Network.NetworkManager.GET(this, dataSource, ver);
    }

    protected override void OnSuccess()
    {
        base.OnSuccess();
    }

    public override string displayError
    {
        get
        {
            // The base class message wins; otherwise the server error fills err_setbuystore.
            string ret = base.displayError;
            if (!string.IsNullOrEmpty(ret))
                return ret;
            return Galrarel.GameString.GetStringFormat("err_setbuystore", response.error);
        }
    }
}
