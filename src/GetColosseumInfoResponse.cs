/*
 * Builds a ColosseumInfo from a successful reply. The colosseum_class number in dungeon_info
 * selects the ColosseumSheet entry, and the remaining entry count, wins, battles and win streak
 * come from that same table. Rank, score and total count come from rank_colosseum_list.
 */
using System.Collections.Generic;
using Galrarel;

[Version("v4")]
public class GetColosseumInfoResponse : ReefResponse
{
	public ColosseumInfo info;
	
    protected override void FromJson(Dictionary<string, object> json)
    {
        base.FromJson(json);

		if (result == false) { return; }

		info = new ColosseumInfo();
		
		var table = json.GetTable("dungeon_info", false);
		
		int cno = table.GetInt("colosseum_class", true);
		info.data = ColosseumSheet.sheet.GetItem(cno);
		info.remainEnterCount = table.GetInt("colosseum_default_cnt", true);
		info.win = table.GetInt("colosseum_win_cnt", true);
		info.total = table.GetInt("colosseum_battle_cnt", true);
		info.winContinue = table.GetInt("colosseum_winning_cnt", true);
		
		var ranking = json.GetTable("rank_colosseum_list", false);
		// A null ranking table takes the else branch, which sets rank -1, score 0 and totalCount
		// 1.
		if (ranking != null){
			info.rank = ranking.GetInt("rank_num", true);
			info.score = ranking.GetInt("score", true);
			info.totalCount = ranking.GetInt("total_cnt", true);
		}else{
			info.rank = -1;
			info.score = 0;
			info.totalCount = 1;
		}
		
    }
}
