using System.Collections.Generic;
using Galrarel;

/// <summary>
/// Every inventory item, from item_info (the ITEM entries of the other replies).
/// </summary>
[Version("v4")]
public class GetItemInvenResponse : ReefResponse
{
    public List<ItemResponse> list;

    public GetItemInvenResponse() { }

    protected override void FromJson(Dictionary<string, object> json)
    {
        base.FromJson(json);
        if (!result) return;

        list = new List<ItemResponse>();
        foreach (var item in json.GetList("item_info"))
        {
            var e = new ItemResponse();
            e.FromJson(item as Dictionary<string, object>);
            list.Add(e);
        }
    }
}
