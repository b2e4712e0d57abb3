/*
 * On a successful reply, reads the default count, reset count and target day from the first entry
 * of dungeon_info; any further entries are ignored.
 */
using System.Collections.Generic;
using Galrarel;

[Version("v4")]
public class GetWeekInfoResponse : ReefResponse
{
    public int default_cnt;
    public int reset_cnt;
    public int day;

    public GetWeekInfoResponse() { }

    protected override void FromJson(Dictionary<string, object> json)
    {
        base.FromJson(json);
        if(!result) return;

        var listDungeon = json.GetList("dungeon_info", false);
        var one = listDungeon[0] as Dictionary<string, object>;

        default_cnt = one.GetInt("week_default_cnt");
        reset_cnt = one.GetInt("week_reset_cnt");
        // week_target is stored under the name day.
        day = one.GetInt("week_target");
    }
}
