/*
 * Requests a titan colosseum opponent with the same parameters as the normal matching request and
 * parses the reply with the same SetColosseumMatchingResponse. Only the endpoint and the error key
 * differ, and nothing is applied to the user here.
 */
using PlayFab.ClientModels;
using Stores;
using System;
using Galrarel;
using UnityEngine;

//콜로세움 타이탄 매칭상대정보
[Version("v4")]
public class SetColosseumTitanMatchingRequest : LoaderRequest<SetColosseumMatchingResponse>
{
    private const string ver = "v4";
    private const string target = "/colosseum/setColosseumTitanMatching.php";

    private string unum;

    public SetColosseumTitanMatchingRequest(string unum) : base(ver, target)
    {
        this.unum = unum;
        string dataSource = target.SetParam("u_num", this.unum).AddParam("udid", SystemInfo.deviceUniqueIdentifier);
        Galrarel.Network.NetworkManager.GET(this, dataSource, ver);
    }

    public override string displayError
    {
        get
        {
            // The base class message takes precedence; otherwise the server error fills
            // err_setColosseumTitanMatching.
            string ret = base.displayError;
            if (!string.IsNullOrEmpty(ret))
                return ret;
            return Galrarel.GameString.GetStringFormat("err_setColosseumTitanMatching", response.error);
        }
    }
}
