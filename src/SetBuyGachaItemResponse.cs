/*
 * Builds ilist from item_info when the result succeeded; item_info is read without a ContainsKey
 * check, so a successful reply is expected to carry it.
 */
using System;
using PlayFab.ClientModels;
using Stores;
using System.Collections.Generic;
using Galrarel;
using UnityEngine;

//리소스 변화감지
[Version ("v4")]
public class SetBuyGachaItemResponse : ReefResponse
{
	public List<ItemResponse> ilist;
	public SetBuyGachaItemResponse(){}

	protected override void FromJson(Dictionary<string, object> json)
	{
		base.FromJson(json);
		if(result == false)
			return;
        // Each entry becomes its own ItemResponse, kept in the server's order.
        ilist = new List<ItemResponse>();
        List<object> item_list = json.GetList("item_info");
        foreach (object item in item_list)
        {
            ItemResponse info = new ItemResponse();
            info.FromJson(item as Dictionary<string, object>);
            ilist.Add(info);
        }
    }
}
