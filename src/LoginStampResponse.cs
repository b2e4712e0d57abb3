using System.Collections.Generic;
using Galrarel;

/// <summary>
/// One stemp_info entry: the day of the month and the item it rewards.
/// </summary>
[Version("v4")]
public class LoginStampResponse
{
    public int day;
    public string item_no;
    public int item_cnt;

    public LoginStampResponse() { }

    public void FromJson(Dictionary<string, object> json)
    {
        day = json.GetInt("day");
        item_no = json.GetString("item_no");
        item_cnt = json.GetInt("item_cnt");
    }
}
