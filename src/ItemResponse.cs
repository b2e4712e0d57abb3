/*
 * Holds one item entry from a reply. For null json, FromJson returns false and changes nothing;
 * otherwise it fills the fields and returns true.
 */
using Galrarel;
using System;
using System.Collections.Generic;

[Version("v4")]
public class ItemResponse
{
    public string i_num = "0";
	public string item_no = "0";
    public int item_cnt = 0;
    public int item_add = 0;
    public ItemStatus status;
    public int reg_dtm;

    public ItemResponse() { }
    public bool FromJson(Dictionary<string, object> json)
    {
        if(json == null) return false;

        i_num = json.GetString("i_num");
        item_no = json.GetString("item_no");
        item_cnt = json.GetInt("item_cnt");

        // item_add is overwritten only when the key is present; otherwise it keeps its current
        // value, which is 0 for a new object.
        if(json.ContainsKey("item_add"))
        {
            item_add = json.GetInt("item_add");
        }

        status = (ItemStatus)json.GetInt("status");
        reg_dtm = json.GetInt("reg_dtm");

        return true;
    }
}
