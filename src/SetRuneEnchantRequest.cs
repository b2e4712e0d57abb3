/*
 * Sends base_no to rune/setRuneEnchant.php. On success it applies the returned runes to user.runes
 * and sets the user's gold from the base info when it is present.
 */
using UnityEngine;
using Galrarel;
using Galrarel.Network;

public class SetRuneEnchantRequest : LoaderRequest<SetRuneResponse> 
{
	// 룬 부활
	// v4
	private const string ver = "v4";
	// rune/setRuneEnchant.php
	private const string target = "rune/setRuneEnchant.php";
	
	private string unum;
	private string udid;
	private string base_no;
	
	public SetRuneEnchantRequest(string unum, string base_no)
		: base(ver, target)
	{
		this.unum = unum;
		this.base_no = base_no;
		string url = target.SetParam ("u_num", this.unum);
		url = url.AddParam("udid", SystemInfo.deviceUniqueIdentifier);
		url = url.AddParam("base_no", this.base_no);
		NetworkManager.GET (this, url, ver);
	}

	override protected void OnSuccess ()
	{
		base.OnSuccess ();
		User user = Reef.user;
		
		int count;
		count = response.rlist.Count;
		for(int i = 0; i < count; i++)
		{
			RuneResponse data = response.rlist[i];
			user.runes.AddOrUpdateItem(data);
		}
		
		// When br is null the gold update is skipped and the current gold is kept.
		if(response.br != null)
		{
			user.gold = response.br.gold;
		}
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
			return GameString.GetStringFormat("err_setruneputon", response.error);
		}
	}
}
