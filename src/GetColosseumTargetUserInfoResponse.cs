/*
 * Builds a PvpUserData for an opponent from three tables. Battle counts come from
 * target_dungeon_info. Characters come from target_character_info, indexed by char_no. Party slots
 * come from target_party_info, which names those characters by char_no.
 */
using System.Collections.Generic;
using Galrarel;

public class GetColosseumTargetUserInfoResponse : ReefResponse
{
    public PvpUserData data;

    protected override void FromJson(Dictionary<string, object> json)
    {
        
		base.FromJson(json);

        if (result == false)
        {
            return;
        }
		
		this.data = new PvpUserData();
		
		//Dungeon//
		var dungeonTable = json.GetTable("target_dungeon_info", false);
		data.total = dungeonTable.GetInt("colosseum_battle_cnt", true);
		data.win = dungeonTable.GetInt("colosseum_win_cnt", true);
		// lose is derived rather than read; for example, 12 battles and 7 wins give 5 losses.
		data.lose = data.total - data.win;
		data.win_continue = dungeonTable.GetInt("colosseum_winning_cnt", true);
	
		//Character//
		var csDictionary = new Dictionary<string, CharacterResponse>();
		var list = json.GetList("target_character_info", false);
		foreach(object component in list)
        {
			var cs = new CharacterResponse();
			cs.FromJson(component as Dictionary<string, object>);
			// Dictionary.Add throws ArgumentException if two characters share a char_no.
			csDictionary.Add(cs.char_no, cs);
		}
		
		//Party//
		var table = json.GetTable("target_party_info", false);
		var pList = new List<FieldCharacter>();
        for (int i = 0; i < 4; i++)
		{
			var key = string.Format("char_no_{0}", i.ToString());
            var charNo = table.GetString(key, true);
            // A slot whose char_no has no matching character is skipped, so the party can have
            // fewer than four members. For example, if only slots 0 and 2 match, the party has
            // two.
            if (csDictionary.ContainsKey(charNo))
            {
                var fc = new FieldCharacter(new Character(csDictionary[charNo]), null);
                pList.Add(fc);
            }
		}
		this.data.party = new BattleParty(pList);

    }
}
