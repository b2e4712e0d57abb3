/*
 * Parses base_info into br when the result succeeded; br is created even if base_info is missing,
 * and then it holds default values.
 */
using System;
using PlayFab.ClientModels;
using Stores;
using System.Collections.Generic;
using Galrarel;
using UnityEngine;

//월정액상품 구매 검증
[Version("v4")]
public class SetBuyStoreResponse : ReefResponse
{
    public BaseResponse br;   

    public SetBuyStoreResponse() { }

    protected override void FromJson(Dictionary<string, object> json)
    {
        base.FromJson(json);
        if (result == false)
            return;
        br = new BaseResponse();

        if (json.ContainsKey("base_info"))
        {
            br.FromJson(json.GetTable("base_info"));
        }
    }
}
