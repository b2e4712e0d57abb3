using System.Collections.Generic;
using Galrarel;

/// <summary>
/// One res_shop_item_list entry, the same goods and price keys as a special-shop entry;
/// setBuyShopItem charges e_val per count in money_type.
/// </summary>
[Version("v4")]
public class ShopItemResponse
{
    public string shop_no;
    public string goods_no;
    public string item_no;
    public int money_type;
    public int e_val;

    public ShopItemResponse() { }

    public void FromJson(Dictionary<string, object> json)
    {
        shop_no = json.GetString("shop_no");
        goods_no = json.GetString("goods_no");
        item_no = json.GetString("item_no");
        money_type = json.GetInt("money_type");
        e_val = json.GetInt("e_val");
    }
}
