/*
 * Parses the special shop reply: after a successful base parse, one SpecialShopResponse is filled
 * from the res_special_shop_list table.
 */
using Galrarel;
using System;
using System.Collections.Generic;

[Version("v4")]
public class SpecialShopResponse
{
    public int shop_lv;
    public int shop_no;
    public int money_type;
    public int s_val;
    public int e_val;

    public SpecialShopResponse() { }
    /// <summary>
    /// Returns false and leaves the fields untouched when json is null; otherwise it reads all five
    /// integers and returns true.
    /// </summary>
    public virtual bool FromJson(Dictionary<string, object> json)
    {
        if(json == null) return false;
        
        shop_lv = json.GetInt("shop_lv");
        shop_no = json.GetInt("shop_no");
        money_type = json.GetInt("money_type");
        s_val = json.GetInt("s_val");
        e_val = json.GetInt("e_val");

        return true;
    }
}

[Version("v4")]
public class GetSpecialShopResponse : ReefResponse
{
    public SpecialShopResponse sr;

    public GetSpecialShopResponse() { }

    protected override void FromJson(Dictionary<string, object> json)
    {
        base.FromJson(json);
        if(!result) return;

        // sr is created whenever the result is successful, so if the table is missing its fields
        // keep their zero defaults.
        sr = new SpecialShopResponse();
        if(json.ContainsKey("res_special_shop_list"))
            sr.FromJson(json.GetTable("res_special_shop_list"));
    }
}
