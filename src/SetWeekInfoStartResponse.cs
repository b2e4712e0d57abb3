using System.Collections.Generic;
using Galrarel;

/// <summary>
/// The battle number of the run, from the first battle_info entry as in the special dungeon.
/// </summary>
[Version("v4")]
public class SetWeekInfoStartResponse : ReefResponse
{
    public SecInt b_num = 0;

    public SetWeekInfoStartResponse() { }

    protected override void FromJson(Dictionary<string, object> json)
    {
        base.FromJson(json);
        if (!result) return;

        var info = json.GetList("battle_info")[0] as Dictionary<string, object>;
        b_num = info.GetInt("b_num");
    }
}
