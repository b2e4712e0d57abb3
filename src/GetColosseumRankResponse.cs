/*
 * Parses a ranking page into ColosseumRankingInfo entries holding rank, u_num, nickname, score and
 * icon, then sorts them by rank in ascending order.
 */
using System.Collections.Generic;
using Galrarel;

public class GetColosseumRankResponse : ReefResponse
{
    public List<ColosseumRankingInfo> list;
	
	//신전 랭킹 조회 응답 처리.
    protected override void FromJson(Dictionary<string, object> json)
    {
        base.FromJson(json);

		if (result == false) { return; }
		
		list = new List<ColosseumRankingInfo>();
		var rank_colosseum_list = json.GetList("rank_colosseum_list", false);
		
		// The foreach casts each element to a dictionary, so an element of another type throws
		// InvalidCastException.
		foreach (Dictionary<string, object> item in rank_colosseum_list)
		{
			var colossInfo = new ColosseumRankingInfo();
			
			colossInfo.rank	= item.GetInt("rank_num", true);
			colossInfo.u_num = item.GetString("u_num", true);
			colossInfo.name = item.GetString("n_nm", true);
			colossInfo.score = item.GetInt("score", true);
			colossInfo.icon	= item.GetInt("u_icon", true);
			
			list.Add(colossInfo);
		}
		
		// Ranks 5, 3, 4 from the server become 3, 4, 5 regardless of the order they arrived in.
		list.Sort((ColosseumRankingInfo a, ColosseumRankingInfo b)=>{
			return a.rank.CompareTo(b.rank);
		});
		
    }
}
