/*
 * Sends item equip changes to item/setUsingItem.php for either one item or a list of use entries,
 * and on success writes the returned items and any boosts into the current user. Every constructor
 * sends u_num, udid, a count and indexed i_num_N/item_cnt_N pairs, then starts the GET at once.
 */
using System.Collections.Generic;
using UnityEngine;
using Galrarel;
using Galrarel.Network;

// v4
[Version("v4")]
public class SetItemUsingRequest : LoaderRequest<SetItemUsingResponse> 
{
	// 아이템 장착 변경
	// v4
	private const string ver = "v4";
	// item/setUsingItem.php
	private const string target = "item/setUsingItem.php";

	private Item item;
	
	// all : 같은 종류 일괄 적용(true)
	public SetItemUsingRequest(string unum, Item item, bool all)
		: base(ver, target)
	{
		this.item = item;
		string url = target.SetParam ("u_num", unum);
		url = url.AddParam("udid", SystemInfo.deviceUniqueIdentifier);

		// With all true the item's full cnt is sent, so a stack of 5 sends item_cnt_0=5; otherwise
		// 1 is sent.
		url = url.AddParam("count", 1)
							.AddParam("i_num_0", this.item.ii_num)
								.AddParam ("item_cnt_0", all ? this.item.cnt : 1);

		NetworkManager.GET (this, url, ver);
	}
	
	public SetItemUsingRequest(string unum, List<ItemUseData> items)
		: base(ver, target)
	{
		string url = target.SetParam ("u_num", unum);
		url = url.AddParam("udid", SystemInfo.deviceUniqueIdentifier);
		// count equals the number of pairs sent, because every entry is added and numbered from 0
		// by j.
		url = url.AddParam("count", items.Count);
		
		int j = 0;
		foreach(ItemUseData iud in items)
		{
			url = url.AddParam(string.Format("i_num_{0}", j), iud.inum)
				.AddParam(string.Format("item_cnt_{0}", j), (int)iud.count);
			j++;
		}
		
		NetworkManager.GET (this, url, ver);
	}
	
	public SetItemUsingRequest(string unum, List<ItemUseDataForm> items)
		: base(ver, target)
	{
		string url = target.SetParam ("u_num", unum);
		url = url.AddParam("udid", SystemInfo.deviceUniqueIdentifier);
		url = url.AddParam("count", items.Count);
		
		int j = 0;
		foreach(ItemUseDataForm iud in items)
		{
			url = url.AddParam(string.Format("i_num_{0}", j), iud.inum)
				.AddParam(string.Format("item_cnt_{0}", j), iud.count);
			j++;
		}
		
		NetworkManager.GET (this, url, ver);
	}

	override protected void OnSuccess ()
	{
		base.OnSuccess ();
		User user = Reef.user;
		int count = response.ilist.Count;

		for(int i = 0; i < count; i++)
		{
			ItemResponse data = response.ilist[i];
			// Entries go through UpdateItem, not the AddOrUpdateItem that the sell and reward
			// requests use.
			user.inventory.UpdateItem(data);
		}
				
		// boosts stays null when the reply had no boost_info, and in that case no boost is set.
		if(response.boosts != null)
		{
			foreach(BoostResponse b in response.boosts)
			{
				Reef.user.SetBoost(b);
			}	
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
			return GameString.GetStringFormat("err_usingitem", response.error);
		}
	}
}
