/*
 * Builds list from the character_info array of a successful reply, with one CharacterResponse per
 * element filling itself from its dictionary. On a failed result list stays null.
 */
using System.Collections.Generic;
using Galrarel;

[Version("v4")]
public class GetCharInvenResponse : ReefResponse 
{
	public List<CharacterResponse> list;
	
    protected override void FromJson(Dictionary<string, object> json)
    {
		base.FromJson(json);

		// 오브젝트의 초기화
        if (result == false)
        {
			return;
		}

		list = new List<CharacterResponse>();
		
		List<object> charInfoList = json.GetList("character_info", false);
		foreach(object component in charInfoList)
        {
			var character = new CharacterResponse();
			character.FromJson(component as Dictionary<string, object>);
			list.Add(character);
		}
		
    }
	
}
