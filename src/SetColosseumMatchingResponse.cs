/*
 * Builds the opponent's PvpUserData, used by both the normal and the titan matching requests.
 * Name, number and score come from rank_colosseum_list and battle counts from target_dungeon_info.
 * The battle party is assembled from target_character_info using the four character numbers in
 * target_party_info.
 */
using PlayFab.ClientModels;
using Stores;
using System;
using System.Collections.Generic;
using Galrarel;
using UnityEngine;

// 랭크 매칭
[Version("v4")]
public class SetColosseumMatchingResponse : ReefResponse
{
    public PvpUserData data;

    public SetColosseumMatchingResponse() {}

    protected override void FromJson(Dictionary<string, object> json)
    {
        base.FromJson(json);
        if (result == false)
            return;

        this.data = new PvpUserData();

        var rank_data = json.GetTable("rank_colosseum_list");

        this.data.unum = rank_data.GetString("u_num");
        this.data.name = rank_data.GetString("n_nm");
        this.data.score = rank_data.GetInt("score");

        var dungeon_data = json.GetTable("target_dungeon_info");
        this.data.total = dungeon_data.GetInt("colosseum_battle_cnt");
        this.data.win = dungeon_data.GetInt("colosseum_win_cnt");
        // Losses are derived, not read: total 10 and win 6 give lose 4.
        this.data.lose = data.total - data.win;
        this.data.win_continue = dungeon_data.GetInt("colosseum_winning_cnt");

        // Characters are indexed by char_no so the party slots can find them; Dictionary.Add
        // throws if two entries share a char_no.
        Dictionary<string, CharacterResponse> chardic = new Dictionary<string, CharacterResponse>();
        var list = json.GetList("target_character_info");
        foreach (var item in list)
        {
            CharacterResponse character = new CharacterResponse();
            character.FromJson(item as Dictionary<string, object>);
            chardic.Add(character.char_no, character);
        }
        var party_data = json.GetTable("target_party_info");
        List<FieldCharacter> battleParty = new List<FieldCharacter>();
        // Slots char_no_0 to char_no_3 are read in order. A slot whose number matches no character
        // is skipped, so the party can hold fewer than four members.
        for (int i = 0; i < 4; ++i)
        {
            string key = string.Format("char_no_{0}", i.ToString());
            string char_no = party_data.GetString(key);

            if (chardic.ContainsKey(char_no))
            {
                var newChar = new FieldCharacter(new Character(chardic[char_no]), null);
                battleParty.Add(newChar);
            }
        }
        this.data.party = new BattleParty(battleParty);
    }
}
