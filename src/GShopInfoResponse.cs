using System.Collections.Generic;
using Galrarel;

/// <summary>
/// One res_gacha_list entry: a gacha on sale, bought by gacha_id with setBuyShopGacha.
/// </summary>
[Version("v4")]
public class GShopInfoResponse
{
    public int gacha_id;

    public GShopInfoResponse() { }

    public void FromJson(Dictionary<string, object> json)
    {
        gacha_id = json.GetInt("gacha_id");
    }
}
