using System.Collections.Generic;
using Galrarel;

/// <summary>
/// One res_store_list entry: a store product (product_id is what the store sells), its platform
/// type, shop and order; getStoreKey sends type, shop_no and order back.
/// </summary>
[Version("v4")]
public class StoreItemResponse
{
    public string product_id;
    public int type;
    public string shop_no;
    public int order;

    public StoreItemResponse() { }

    public void FromJson(Dictionary<string, object> json)
    {
        product_id = json.GetString("product_id");
        type = json.GetInt("type");
        shop_no = json.GetString("shop_no");
        order = json.GetInt("order");
    }
}
