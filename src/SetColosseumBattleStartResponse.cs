/*
 * Reads b_num from battle_info on a successful reply; after a failed result b_num stays 0.
 */
using PlayFab.ClientModels;
using Stores;
using System.Collections.Generic;
using Galrarel;
using UnityEngine;

//콜로세움 전투시작 응답
public class SetColosseumBattleStartResponse : ReefResponse
{
    public int b_num;

    public SetColosseumBattleStartResponse() {}

    protected override void FromJson(Dictionary<string, object> json)
    {
        base.FromJson(json);
        if (result == false)
            return;

        var battle_data = json.GetTable("battle_info");
        this.b_num = battle_data.GetInt("b_num");
    }
}
