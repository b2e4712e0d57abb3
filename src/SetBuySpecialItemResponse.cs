/*
 * Parses the special-shop reply into i_list, which the request's OnSuccess walks. A failed result
 * leaves i_list null; a missing item_info leaves it empty.
 */
using System;
using PlayFab.ClientModels;
using Stores;
using System.Collections.Generic;
using Galrarel;
using UnityEngine;

//리소스 변화감지
[Version ("v4")]
public class SetBuySpecialItemResponse : ReefResponse
{
    public List<ItemResponse> i_list;
    public SetBuySpecialItemResponse() {}

    protected override void FromJson(Dictionary<string, object> json)
    {
        base.FromJson(json);
        if (result == false)
            return;

        i_list = new List<ItemResponse>();

        // Entries are parsed one by one into ItemResponse objects in server order.
        if (json.ContainsKey("item_info"))
        {
            List<object> item_list = json.GetList("item_info");
            foreach (object item in item_list)
            {
                ItemResponse info = new ItemResponse();
                info.FromJson(item as Dictionary<string, object>);
                i_list.Add(info);
            }
        }
    }
}
