/*
 * Parses the purchase reply into ilist. After a failed result ilist stays null; on success it is
 * empty when item_info is absent.
 */
using System;
using PlayFab.ClientModels;
using Stores;
using System.Collections.Generic;
using Galrarel;
using UnityEngine;

//리소스 변화감지
[Version ("v4")]
public class SetBuyItemResponse : ReefResponse
{
	public List<ItemResponse> ilist;

    public SetBuyItemResponse() {}

	protected override void FromJson(Dictionary<string, object> json)
	{
		base.FromJson(json);
		if(result == false)
			return;

        ilist = new List<ItemResponse>();

        // item_info is optional here, so a reply without items still yields a usable list.
        if (json.ContainsKey("item_info"))
        {
            List<object> item_list = json.GetList("item_info");
            foreach (object item in item_list)
            {
                ItemResponse info = new ItemResponse();
                info.FromJson(item as Dictionary<string, object>);
                ilist.Add(info);
            }
        }
    }
}
