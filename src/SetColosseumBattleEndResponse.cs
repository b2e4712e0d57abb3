/*
 * Parses the end-of-battle reply into a ColosseumInfo. The class row is looked up in
 * ColosseumSheet by colosseum_class, and the counters for entries, wins, battles and streak come
 * from dungeon_info.
 */
using PlayFab.ClientModels;
using Stores;
using System.Collections.Generic;
using Galrarel;
using UnityEngine;

//콜로세움 전투종료 응답
public class SetColosseumBattleEndResponse : ReefResponse
{
    public ColosseumInfo info;

    public SetColosseumBattleEndResponse() {}

    protected override void FromJson(Dictionary<string, object> json)
    {
        base.FromJson(json);
        if (result == false)
            return;

        info = new ColosseumInfo();
        var dungeon_info = json.GetTable("dungeon_info");
        int class_number = dungeon_info.GetInt("colosseum_class");
        // The class number is turned into sheet data here, so info.data depends on ColosseumSheet
        // being loaded.
        info.data = ColosseumSheet.sheet.GetItem(class_number);
        info.remainEnterCount = dungeon_info.GetInt("colosseum_default_cnt");
        info.win = dungeon_info.GetInt("colosseum_win_cnt");
        info.total = dungeon_info.GetInt("colosseum_battle_cnt");
        info.winContinue = dungeon_info.GetInt("colosseum_winning_cnt");

        var rank_data = json.GetTable("rank_colosseum_list");
        // When rank_colosseum_list yields null, rank -1, score 0 and totalCount 1 are used in
        // place of server values.
        if(rank_data != null)
        {
            info.rank = rank_data.GetInt("rank_num");
            info.score = rank_data.GetInt("score");
            info.totalCount = rank_data.GetInt("total_cnt");
        }
        else
        {
            info.rank = -1;
            info.score = 0;
            info.totalCount = 1;
        }
    }
}
