/*
 * Reads the base reply fields first, then, only when result is true, builds one GShopInfoResponse
 * for each res_gacha_list entry in order. After a failed reply, list stays null.
 */
using System.Collections.Generic;
using Galrarel;

/// <summary>
/// The gachas on sale, from res_gacha_list.
/// </summary>
[Version("v4")]
public class GetGShopInfoResponse : ReefResponse
{
    public List<GShopInfoResponse> list;

    public GetGShopInfoResponse() { }

    protected override void FromJson(Dictionary<string, object> json)
    {
        base.FromJson(json);
        if (!result) return;

        list = new List<GShopInfoResponse>();
        foreach (var item in json.GetList("res_gacha_list"))
        {
            var e = new GShopInfoResponse();
            // An entry that is not a JSON object is passed on as null.
            e.FromJson(item as Dictionary<string, object>);
            list.Add(e);
        }
    }
}
