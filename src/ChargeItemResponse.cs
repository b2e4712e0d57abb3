using System.Collections.Generic;
using Galrarel;

/// <summary>
/// One res_charge_item_list entry: the item setBuyChargeItem buys by item_no, in money_type at
/// e_val each.
/// </summary>
[Version("v4")]
public class ChargeItemResponse
{
    public string item_no;
    public int money_type;
    public int e_val;

    public ChargeItemResponse() { }

    public void FromJson(Dictionary<string, object> json)
    {
        item_no = json.GetString("item_no");
        money_type = json.GetInt("money_type");
        e_val = json.GetInt("e_val");
    }
}
