/*
 * Parses the special shop list reply: after a successful base parse, each entry under
 * special_item_info becomes a SpecialShopItemResponse, and base_info fills a BaseResponse.
 */
using Galrarel;
using System;
using System.Collections.Generic;

[Version("v4")]
public class GetSpecialShopListResponse : ReefResponse
{
    public List<SpecialShopItemResponse> list;
    public BaseResponse br;
    public GetSpecialShopListResponse() { }

    protected override void FromJson(Dictionary<string, object> json)
    {
        base.FromJson(json);
        // On a failed result, neither list nor br is assigned.
        if(!result) return;

        list = new List<SpecialShopItemResponse>();
        var ilist = json.GetList("special_item_info", false);

        foreach(var i in ilist)
        {
            var response = new SpecialShopItemResponse();
            response.FromJson(i as Dictionary<string, object>);
            list.Add(response);
        }

        // br is created even when base_info is absent, so callers get an unfilled object rather
        // than null.
        br = new BaseResponse();
        if(json.ContainsKey("base_info"))
            br.FromJson(json.GetTable("base_info"));
    }
}
