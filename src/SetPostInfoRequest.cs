/*
 * Claims mailbox contents through post/setPostInfo.php. On success it adds or updates each
 * returned item in the inventory and then passes the items to the new-core check with false. The
 * parsed post list is not applied to the user here.
 */
using UnityEngine;
using Galrarel;
using Galrarel.Network;

// v4
[Version("v4")]
public class SetPostInfoRequest : LoaderRequest<SetPostInfoResponse> 
{
	// 우편함 수령
	// v4
	private const string ver = "v4";
	// post/setPostInfo.php
	private const string target = "post/setPostInfo.php";

	private string unum;
	private string udid;

	public SetPostInfoRequest(string unum)
		: base(ver, target)
	{
		this.unum = unum;
		string url = target.SetParam ("u_num", this.unum);
		url = url.AddParam("udid", SystemInfo.deviceUniqueIdentifier);
		NetworkManager.GET (this, url, ver);
	}

	override protected void OnSuccess ()
	{
		base.OnSuccess ();
		User user = Reef.user;
		// item_list is empty rather than null when the reply had no item_info, so the loop then
		// does nothing.
		int count = response.item_list.Count;
		for(int i = 0; i < count; i++)
		{
			ItemResponse data = response.item_list[i];
			user.inventory.AddOrUpdateItem(data);
		}

		NewCharacterManager.CheckNewCore (response.item_list, false);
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
			return GameString.GetStringFormat("err_SetPostInfo", response.error);
		}
	}
}
