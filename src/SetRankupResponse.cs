using System.Collections.Generic;
using Galrarel;

[Version("v4")]
public class SetRankupResponse : ReefResponse
{
	public List<CharacterResponse> charList;
	public List<ItemResponse> itemList;
	public int delGold;
	
	override protected void FromJson(Dictionary<string, object> json)
	{
		base.FromJson (json);
		if(result == false)
		{
			return;
		}
		
		charList = new List<CharacterResponse>();
		itemList = new List<ItemResponse>();

		// del_gold 데이터 보정
		// 0 일때는 내려오지 않는 버그... 클라이언트에서 처리
		if(json.ContainsKey("base_info"))
		{
			Dictionary<string, object> json2 = json.GetTable ("base_info", false);
			if (json2 != null && json2.ContainsKey ("_del_gold")) {
				// The value must be a numeric string. When base_info or _del_gold is absent,
				// delGold stays 0 and no gold is taken.
				delGold = int.Parse ((string)json2 ["_del_gold"]);
			}
		}

		charList = new List<CharacterResponse>();
		List<object> character_info = json.GetList("character_info", false);
		foreach(object temp in character_info)
		{
			CharacterResponse data = new CharacterResponse();
			data.FromJson(temp as Dictionary<string, object>);
			charList.Add(data);
		}
		
		itemList = new List<ItemResponse>();
		List<object> item_info = json.GetList("item_info", false);
		foreach(object temp in item_info)
		{
			ItemResponse data = new ItemResponse();
			data.FromJson(temp as Dictionary<string, object>);
			itemList.Add(data);
		}
	}
}
