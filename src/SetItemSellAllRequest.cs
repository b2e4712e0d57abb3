/*
 * Sells up to ten inventory items through item/delItemInfo.php and, on success, applies the
 * server's item changes and gold gain to the current user. The constructor builds the query and
 * starts the GET itself, so creating the object sends the request. OnSuccess later reads the
 * parsed response, and displayError prefers the base message before falling back to a localized
 * sell error.
 */
using System.Collections.Generic;
using UnityEngine;
using Galrarel;
using Galrarel.Network;

[Version("v4")]
public class SetItemSellAllRequest : LoaderRequest<SetItemSellAllResponse>
{
	// 아이템 판매
	// v4
	private const string ver = "v4";
	// item/delItemInfo.php
	private const string target = "item/delItemInfo.php";

	private List<Item> list = new List<Item> ();

	public SetItemSellAllRequest (string unum, List<Item> items)
	: base(ver, target)
	{
		// Only the first ten entries are considered, so with 14 items entries 10 to 13 are dropped
		// without notice.
		int count = Mathf.Min(items.Count, 10);
		for(int i = 0; i < count; i++)
		{
			// Null entries are skipped, so list can be shorter than count.
			if(items[i] != null)
			{
				list.Add(items[i]);
			}
		}
		string url = target.SetParam ("u_num", unum);
		url = url.AddParam("udid", SystemInfo.deviceUniqueIdentifier);
		count = list.Count;
		for(int i = 0; i < count; i++)
		{
			Item ii = list[i];
			// Suffixes come from the position in the filtered list, so a null at items[1] makes
			// items[2] go out as i_num_1.
			string i_num = string.Format("i_num_{0}", i);
			string no = string.Format("item_no_{0}", i);
			string cnt = string.Format("item_cnt_{0}", i);
			
			url = url.AddParam(i_num, ii.ii_num)
				.AddParam(no, ii.no)
					.AddParam(cnt, ii.cnt);
		}
		
		NetworkManager.GET (this, url, ver);
	}
	
	override protected void OnSuccess ()
	{
		base.OnSuccess ();
		User user = Reef.user;
		int count = response.list.Count;
		for(int i = 0; i < count; i++)
		{
			ItemResponse data = response.list[i];
			user.inventory.AddOrUpdateItem(data);
		}
		// Gold is added to the current total rather than replaced.
		user.gold += response.addGold;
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
			return GameString.GetStringFormat("err_sellitem", response.error);
		}
	}
}
