/*
 * Reads the base reply fields first, then, only when result is true, builds one GachaDescResponse
 * for each res_gacha_desc_list entry, keeping their order. After a failed reply, list stays null.
 */
using System.Collections.Generic;
using Galrarel;

/// <summary>
/// The description images of the gachas, from res_gacha_desc_list.
/// </summary>
[Version("v4")]
public class GetGachaDescResponse : ReefResponse
{
    public List<GachaDescResponse> list;

    public GetGachaDescResponse() { }

    protected override void FromJson(Dictionary<string, object> json)
    {
        base.FromJson(json);
        if (!result) return;

        list = new List<GachaDescResponse>();
        foreach (var item in json.GetList("res_gacha_desc_list"))
        {
            var e = new GachaDescResponse();
            // An entry that is not a JSON object is passed on as null.
            e.FromJson(item as Dictionary<string, object>);
            list.Add(e);
        }
    }
}
