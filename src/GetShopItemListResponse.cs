/*
 * Parses one shop's goods reply: once the base class reports success, each res_shop_item_list
 * entry is parsed into its own ShopItemResponse and kept in the server's order.
 */
using System.Collections.Generic;
using Galrarel;

/// <summary>
/// One shop's goods, from res_shop_item_list.
/// </summary>
[Version("v4")]
public class GetShopItemListResponse : ReefResponse
{
    public List<ShopItemResponse> list;

    public GetShopItemListResponse() { }

    protected override void FromJson(Dictionary<string, object> json)
    {
        base.FromJson(json);
        // Failure leaves list null.
        if (!result) return;

        list = new List<ShopItemResponse>();
        foreach (var item in json.GetList("res_shop_item_list"))
        {
            var e = new ShopItemResponse();
            e.FromJson(item as Dictionary<string, object>);
            list.Add(e);
        }
    }
}
