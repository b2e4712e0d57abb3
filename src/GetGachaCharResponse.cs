/*
 * Reads the base reply fields first, then, only when result is true, builds one GachaCharResponse
 * for each res_gacha_char_list entry, keeping their order. After a failed reply, list stays null.
 */
using System.Collections.Generic;
using Galrarel;

/// <summary>
/// The characters of the gachas, from res_gacha_char_list.
/// </summary>
[Version("v4")]
public class GetGachaCharResponse : ReefResponse
{
    public List<GachaCharResponse> list;

    public GetGachaCharResponse() { }

    protected override void FromJson(Dictionary<string, object> json)
    {
        base.FromJson(json);
        if (!result) return;

        list = new List<GachaCharResponse>();
        foreach (var item in json.GetList("res_gacha_char_list"))
        {
            var e = new GachaCharResponse();
            // An entry that is not a JSON object is passed on as null.
            e.FromJson(item as Dictionary<string, object>);
            list.Add(e);
        }
    }
}
