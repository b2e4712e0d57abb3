/*
 * Parses an enhancement reply into updated characters, material items and the gold spent,
 * returning early on a failed result.
 */
using System;
using System.Collections.Generic;
using PlayFab.ClientModels;
using Stores;
using Galrarel;

[Version("v4")]
public class SetEnhanceupResponse : ReefResponse
{
	public List<CharacterResponse> charList;	//캐릭터 정보
    public List<ItemResponse> itemList;     //강화 재료 리스트
    public int delGold;	//소모골드 수치
			
	public SetEnhanceupResponse(){}

	protected override void FromJson(Dictionary<string, object> json)
	{
		base.FromJson(json);
		if(result == false)
			return;
        
		charList = new List<CharacterResponse>();
        // Without character_info, parsing stops here, so base_info and item_info are not read and
        // delGold keeps its value of 0.
        if (!json.ContainsKey("character_info"))
            return;

		List<object> clist = json.GetList("character_info");
		foreach(object character in clist)
		{
			CharacterResponse info = new CharacterResponse();
			info.FromJson(character as Dictionary<string, object>);
			charList.Add(info);
		}
        if(json.ContainsKey("base_info"))
        {
            Dictionary<string, object> base_info = json.GetTable("base_info");

            if (base_info != null)
            {
                // The spent gold arrives as a string under _del_gold and is parsed with
                // Int32.Parse, which throws if the string is not a valid integer.
                delGold = Int32.Parse((string)base_info["_del_gold"]);
            }
        }

        itemList = new List<ItemResponse>();
        // item_info is read without a presence check once character_info was found.
        List<object> ilist = json.GetList("item_info");
        foreach(object item in ilist)
        {
            ItemResponse info = new ItemResponse();
            info.FromJson(item as Dictionary<string, object>);
            itemList.Add(info);
        }
	}
}
