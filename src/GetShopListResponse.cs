using System.Collections.Generic;
using Galrarel;

/// <summary>
/// The open shops: the shop_no of each res_shop_list entry.
/// </summary>
[Version("v4")]
public class GetShopListResponse : ReefResponse
{
    public List<int> list;

    public GetShopListResponse() { }

    protected override void FromJson(Dictionary<string, object> json)
    {
        base.FromJson(json);
        if (!result) return;

        list = new List<int>();
        foreach (var item in json.GetList("res_shop_list"))
        {
            list.Add((item as Dictionary<string, object>).GetInt("shop_no"));
        }
    }
}
