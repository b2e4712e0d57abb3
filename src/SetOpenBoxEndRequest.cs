/*
 * Finishes opening the box at box_idx through box/setOpenBoxEnd.php. On success it stores the
 * returned box states and granted items on the user and runs the new-core check on those items
 * with false. The start request sends the same parameters to its own endpoint.
 */
using UnityEngine;
using Galrarel;
using Galrarel.Network;

// v4
[Version("v4")]
public class SetOpenBoxEndRequest : LoaderRequest<SetOpenBoxEndResponse> 
{
	// 운영진 뽑기 end
	// v4
	private const string ver = "v4";
	// box/setOpenBoxEnd.php
	private const string target = "box/setOpenBoxEnd.php";

	private string unum;
	private string udid;
	private int idx;

	public SetOpenBoxEndRequest(string unum, int idx)
		: base(ver, target)
	{
		this.unum = unum;
		this.idx = idx;
		string url = target.SetParam ("u_num", this.unum);
		url = url.AddParam("udid", SystemInfo.deviceUniqueIdentifier);
		url = url.AddParam("box_idx", this.idx);
		NetworkManager.GET (this, url, ver);
	}

	override protected void OnSuccess ()
	{
		base.OnSuccess ();
		User user = Reef.user;
		int count = response.boxes.Count;
		// The loop starts at 1, so the box built for index 0 is never stored; of five parsed
		// boxes, indexes 1 to 4 are set.
		for(int i = 1; i < count; i++)
		{
			user.boxes.SetBox(response.boxes[i]);
		}
		
		count = response.items.Count;
		for(int i = 0; i < count; i++)
		{
			ItemResponse data = response.items[i];
			user.inventory.AddOrUpdateItem(data);
		}

		NewCharacterManager.CheckNewCore (response.items, false);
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
			return GameString.GetStringFormat("err_setopenboxend", response.error);
		}
	}
}
