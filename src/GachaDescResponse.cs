using System.Collections.Generic;
using Galrarel;

/// <summary>
/// One res_gacha_desc_list entry: the description image of the gacha gacha_id.
/// </summary>
[Version("v4")]
public class GachaDescResponse
{
    public int gacha_id;
    public string desc_img;

    public GachaDescResponse() { }

    public void FromJson(Dictionary<string, object> json)
    {
        gacha_id = json.GetInt("gacha_id");
        desc_img = json.GetString("desc_img");
    }
}
