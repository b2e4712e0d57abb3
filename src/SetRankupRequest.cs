/*
 * Promotes one character through character/setCharRankUp.php. It then copies the server's
 * character stats and skill levels, the changed items and the gold cost back onto the user before
 * running the new-core check.
 */
using UnityEngine;
using Galrarel;
using Galrarel.Network;

[Version("v4")]
public class SetRankupRequest : LoaderRequest<SetRankupResponse> 
{
	// 캐릭터 진급
	// v4
	private const string ver = "v4";
	// character/setCharRankUp.php
	private const string target = "character/setCharRankUp.php";
	
	private string unum;
	private string udid;
	private string char_no;
	
	public SetRankupRequest(string unum, string char_no)
		: base(ver, target)
	{
		this.unum = unum;
		this.char_no = char_no;
		string url = target.SetParam ("u_num", this.unum);
		url = url.AddParam("udid", SystemInfo.deviceUniqueIdentifier);
		url = url.AddParam("char_no", this.char_no);
		NetworkManager.GET (this, url, ver);
	}
	
	override protected void OnSuccess ()
	{
		base.OnSuccess ();
		User user = Reef.user;
		
		int count = response.charList.Count;
		for(int i = 0; i < count; i++)
		{
			CharacterResponse data = response.charList[i];
			// Each returned char_no must already exist in user.characters and have at least five
			// skills, since slots 0 to 4 are written directly.
			Character chara = user.characters[data.char_no];
			chara.enhance = data.enhance_lv;
			chara.level = data.lv;
			chara.rank = data.rank;
			
			chara.skills[0].level = data.skill_lv_0;
			chara.skills[1].level = data.skill_lv_1;
			chara.skills[2].level = data.skill_lv_2;
			chara.skills[3].level = data.skill_lv_3;
			chara.skills[4].level = data.skill_lv_4;
		}
		
		count = response.itemList.Count;
		for(int i = 0; i < count; i++)
		{
			ItemResponse data = response.itemList[i];
			user.inventory.AddOrUpdateItem(data);
		}
		// The response leaves delGold at 0 when _del_gold is missing, so a cost of 300 takes 300
		// gold and an absent one takes nothing.
		user.gold -= response.delGold;

		NewCharacterManager.CheckNewCore (response.itemList, true);
	}
	
	public override string displayError
	{
		get
		{
			string str = base.displayError;
			if(!string.IsNullOrEmpty(str))
			{
				return str;
			}
			return GameString.GetStringFormat("err_rankup", response.error);
		}
	}
}
