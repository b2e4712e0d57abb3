/*
 * Parses the craft reply into item, rune and base data and returns early on a failed result.
 * item_info is read unconditionally, while rune_info and base_info are optional.
 */
using PlayFab.ClientModels;
using Stores;
using System;
using System.Collections.Generic;
using Galrarel;
using UnityEngine;

//제작 응답
[Version("v4")]
public class SetCraftItemResponse : ReefResponse
{
    public List<ItemResponse> ilist;
    public List<RuneResponse> rlist;
    public BaseResponse br;

    public SetCraftItemResponse() {}

    protected override void FromJson(Dictionary<string, object> json)
    {
        base.FromJson(json);
        if (result == false)
            return;

        ilist = new List<ItemResponse>();
        // Each item_info entry becomes one ItemResponse, kept in server order.
        List<object> item_list = json.GetList("item_info");
        foreach (object item in item_list)
        {
            ItemResponse info = new ItemResponse();
            info.FromJson(item as Dictionary<string, object>);
            ilist.Add(info);
        }

        // rlist is always created on success, so OnSuccess can count it even when no runes were
        // made.
        rlist = new List<RuneResponse>();
        if (json.ContainsKey("rune_info"))
        {
            List<object> rune_list = json.GetList("rune_info");
            foreach (object rune in rune_list)
            {
                RuneResponse info = new RuneResponse();
                info.FromJson(rune as Dictionary<string, object>);
                rlist.Add(info);
            }
        }

        // br always exists after a successful parse; without base_info it keeps default values
        // (level 0), and OnSuccess keeps the gold.
        br = new BaseResponse();
        if (json.ContainsKey("base_info"))
        {
            br.FromJson(json.GetTable("base_info"));
        }
    }
}
