/*
 * Reads top_num from the dungeon_info table into t_num on a successful reply; otherwise t_num
 * keeps its initial 0.
 */
using UnityEngine;
using System.Collections.Generic;
using Galrarel;

public class GetTowerInfoResponse : ReefResponse
{
    public int t_num = 0;

    public GetTowerInfoResponse() { }

    protected override void FromJson(Dictionary<string, object> json)
    {
        base.FromJson(json);
        if(!result) return;

        Dictionary<string, object> fInfo;
        fInfo = json.GetTable("dungeon_info");
        t_num = fInfo.GetInt("top_num");
    }
}
