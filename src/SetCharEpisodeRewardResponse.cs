/*
 * Turns the episode reward reply into character, item and base data for the request's OnSuccess.
 * It returns early on a failed result, so all three stay null in that case.
 */
using PlayFab.ClientModels;
using Stores;
using System;
using System.Collections.Generic;
using Galrarel;
using UnityEngine;

// 에피소드 보상
[Version("v4")]
public class SetCharEpisodeRewardResponse : ReefResponse
{
    public List<CharacterResponse> c_list;
    public List<ItemResponse> i_list;
    public BaseResponse br;

    public SetCharEpisodeRewardResponse() { }

    protected override void FromJson(Dictionary<string, object> json)
    {
        base.FromJson(json);
        if (result == false)
            return;

        c_list = new List<CharacterResponse>();
        // character_info and item_info are read without a presence check, so a successful reply is
        // expected to include both lists, even if they are empty.
        var character_list = json.GetList("character_info");
        foreach(var character in character_list)
        {
            var cinfo = new CharacterResponse();
            cinfo.FromJson(character as Dictionary<string, object>);
            c_list.Add(cinfo);
        }

        // Items are parsed after characters, and each entry becomes one ItemResponse in server
        // order.
        i_list = new List<ItemResponse>();
        var item_list = json.GetList("item_info");
        foreach (var item in item_list)
        {
            var iinfo = new ItemResponse();
            iinfo.FromJson(item as Dictionary<string, object>);
            i_list.Add(iinfo);
        }

        // base_info is optional; without it br keeps default values (level 0), which OnSuccess
        // leaves out of the user.
        br = new BaseResponse();
        if(json.ContainsKey("base_info"))
            br.FromJson(json.GetTable("base_info"));
    }
}
