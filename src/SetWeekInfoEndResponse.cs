using System.Collections.Generic;
using Galrarel;

/// <summary>
/// base_info (the user's totals after the battle) and the items won. The request turns br's
/// gold and exp into the amounts gained.
/// </summary>
[Version("v4")]
public class SetWeekInfoEndResponse : ReefResponse
{
    public BaseResponse br;
    public List<ItemResponse> items;

    public SetWeekInfoEndResponse() { }

    protected override void FromJson(Dictionary<string, object> json)
    {
        base.FromJson(json);
        if (!result) return;

        br = new BaseResponse();
        br.FromJson(json.GetTable("base_info"));

        items = new List<ItemResponse>();
        if (!json.ContainsKey("item_info")) return;
        foreach (var item in json.GetList("item_info"))
        {
            var res = new ItemResponse();
            res.FromJson(item as Dictionary<string, object>);
            items.Add(res);
        }
    }
}
