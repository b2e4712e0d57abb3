/*
 * Sends rune_no and rune_cnt to rune/setRuneCrack.php. On success it applies the returned runes to
 * user.runes and the returned items to the inventory, then passes those items to the new-core
 * check. The reply type SetRuneResponse is shared with the enchant request.
 */
using UnityEngine;
using Galrarel;
using Galrarel.Network;

public class SetRuneCrackRequest : LoaderRequest<SetRuneResponse> 
{
	// 룬 각인
	// v4
	private const string ver = "v4";
	// rune/setRuneCrack.php
	private const string target = "rune/setRuneCrack.php";
	
	private string unum;
	private string udid;
	private string rune_no;
	private int rune_cnt;
	
	public SetRuneCrackRequest(string unum, string rune_no, int rune_cnt)
		: base(ver, target)
	{
		this.unum = unum;
		this.rune_no = rune_no;
		this.rune_cnt = rune_cnt;
		string url = target.SetParam ("u_num", this.unum);
		url = url.AddParam("udid", SystemInfo.deviceUniqueIdentifier);
		url = url.AddParam("rune_no", this.rune_no);
		url = url.AddParam("rune_cnt", this.rune_cnt);
		NetworkManager.GET (this, url, ver);
	}

	override protected void OnSuccess ()
	{
		base.OnSuccess ();
		User user = Reef.user;
		
		int count;
		count = response.rlist.Count;
		// Runes are applied before items, each entry through AddOrUpdateItem on its own
		// collection.
		for(int i = 0; i < count; i++)
		{
			RuneResponse data = response.rlist[i];
			user.runes.AddOrUpdateItem(data);
		}
		
		count = response.ilist.Count;
		for(int i = 0; i < count; i++)
		{
			ItemResponse data = response.ilist[i];
			user.inventory.AddOrUpdateItem(data);
		}

		NewCharacterManager.CheckNewCore (response.ilist, true);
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
			// This error key is the same one the enchant request uses.
			return GameString.GetStringFormat("err_setruneputon", response.error);
		}
	}
}
