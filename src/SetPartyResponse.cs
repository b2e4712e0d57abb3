/*
 * Parses party_info into PartyResponse entries after a successful base parse; list stays null when
 * the result failed.
 */
using System.Collections.Generic;
using Galrarel;

// v4
[Version("v4")]
public class SetPartyResponse : ReefResponse
{
	public List<PartyResponse> list;
	
	override protected void FromJson(Dictionary<string, object> json)
	{
		base.FromJson (json);
		if(result == false)
		{
			return;
		}

		list = new List<PartyResponse>();
		List<object> party_info = json.GetList("party_info", false);
		foreach(object temp in party_info)
		{
			PartyResponse data = new PartyResponse();
			data.FromJson(temp as Dictionary<string, object>);
			list.Add(data);
		}
	}
}
