/*
 * Holds three item numbers and counts from a post entry. FromJson returns false for null json;
 * otherwise it reads each number and count pair in slot order and returns true.
 */
using Galrarel;
using System;
using System.Collections.Generic;

[Version("v4")]
public class PostResponse
{
    public string item_no_1;
    public string item_no_2;
    public string item_no_3;
    public int item_cnt_1;
    public int item_cnt_2;
    public int item_cnt_3;

    public PostResponse() { }
    public bool FromJson(Dictionary<string, object> json)
    {
        if(json == null) return false;

        item_no_1 = json.GetString("item_no_1");
        item_cnt_1 = json.GetInt("item_cnt_1");
        item_no_2 = json.GetString("item_no_2");
        item_cnt_2 = json.GetInt("item_cnt_2");
        item_no_3 = json.GetString("item_no_3");
        item_cnt_3 = json.GetInt("item_cnt_3");

        return true;
    }
}
