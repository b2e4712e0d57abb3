/*
 * Reads base_info into br when the server reports success; after a failed result br is left unset.
 */
using PlayFab.ClientModels;
using Stores;
using System;
using System.Collections.Generic;
using Galrarel;
using UnityEngine;

//인벤토리 변경
[Version("v4")]
public class SetBuyChargeItemResponse : ReefResponse
{
    public BaseResponse br;
    public SetBuyChargeItemResponse() { }

    protected override void FromJson(Dictionary<string, object> json)
    {
        base.FromJson(json);
        if (result == false)
            return;
        br = new BaseResponse();
        br.FromJson(json.GetTable("base_info"));
    }
}
