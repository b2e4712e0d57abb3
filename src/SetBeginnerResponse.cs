/*
 * Parses the beginner-quest reply into an item list and a BaseResponse, both of which the
 * request's OnSuccess reads.
 */
using System.Collections.Generic;
using PlayFab.ClientModels;
using Stores;
using System;
using Newtonsoft.Json;
using Galrarel;
using UnityEngine;

// response
[Version("v4")]
public class SetBeginnerResponse : ReefResponse
{
    public BaseResponse br;
    public List<ItemResponse> i_list;

	public SetBeginnerResponse()
	{

	}

	protected override void FromJson(Dictionary<string, object> json)
	{
		base.FromJson(json);

        // There is no early return on a failed result here, so i_list and br are always created,
        // and they are empty or default when item_info or base_info is missing.
        i_list = new List<ItemResponse>();
        if (json.ContainsKey("item_info"))
        {
            List<object> list = json.GetList("item_info");
            foreach (object ob in list)
            {
                ItemResponse item = new ItemResponse();
                item.FromJson(ob as Dictionary<string, object>);
                i_list.Add(item);
            }
        }

        br = new BaseResponse();
        if(json.ContainsKey("base_info"))
        {
            var base_info = json.GetTable("base_info");
            br.FromJson(base_info);
        }
    }
}
