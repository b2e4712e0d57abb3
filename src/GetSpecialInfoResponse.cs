using System.Collections.Generic;
using Galrarel;

/// <summary>
/// The special dungeons, laid out as the day-of-week dungeon reply: dungeon_info is a list whose
/// first entry holds today's entry count (special_default_cnt) and bought resets
/// (special_reset_cnt); each entry's dungeon is one open special dungeon.
/// </summary>
[Version("v4")]
public class GetSpecialInfoResponse : ReefResponse
{
    public SecInt default_cnt = 0;
    public SecInt reset_cnt = 0;
    public List<string> list;

    public GetSpecialInfoResponse() { }

    protected override void FromJson(Dictionary<string, object> json)
    {
        base.FromJson(json);
        if (!result) return;

        list = new List<string>();
        var dungeons = json.GetList("dungeon_info", false);
        for (int i = 0; i < dungeons.Count; ++i)
        {
            var one = dungeons[i] as Dictionary<string, object>;
            if (i == 0)
            {
                default_cnt = one.GetInt("special_default_cnt");
                reset_cnt = one.GetInt("special_reset_cnt");
            }
            list.Add(one.GetString("dungeon"));
        }
    }
}
