using System.Collections.Generic;
using Galrarel;

/// <summary>
/// One res_gacha_char_list entry: a character (char_no) the gacha gacha_id can give.
/// </summary>
[Version("v4")]
public class GachaCharResponse
{
    public int gacha_id;
    public string char_no;

    public GachaCharResponse() { }

    public void FromJson(Dictionary<string, object> json)
    {
        gacha_id = json.GetInt("gacha_id");
        char_no = json.GetString("char_no");
    }
}
