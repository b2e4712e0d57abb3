using System.Collections.Generic;
using Galrarel;

/// <summary>
/// One special_item_info entry: the goods setBuySpecialItem sends back (goods_no, item_no,
/// shop_no) and the price it charges (money_type, e_val).
/// </summary>
[Version("v4")]
public class SpecialShopItemResponse
{
    public string goods_no;
    public string item_no;
    public string shop_no;
    public int money_type;
    public int e_val;

    public SpecialShopItemResponse() { }

    public void FromJson(Dictionary<string, object> json)
    {
        goods_no = json.GetString("goods_no");
        item_no = json.GetString("item_no");
        shop_no = json.GetString("shop_no");
        money_type = json.GetInt("money_type");
        e_val = json.GetInt("e_val");
    }
}
