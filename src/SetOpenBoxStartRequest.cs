/*
 * Starts opening the box at box_idx through box/setOpenBoxStart.php and, on success, writes the
 * returned box states back to the user's boxes. The constructor sends the GET at once, and
 * displayError falls back to a localized start error when the base has no message.
 */
using UnityEngine;
using Galrarel;
using Galrarel.Network;

// v4
[Version("v4")]
public class SetOpenBoxStartRequest : LoaderRequest<SetOpenBoxStartResponse> 
{
	// 운영진 뽑기 start
	// v4
	private const string ver = "v4";
	// box/setOpenBoxStart.php
	private const string target = "box/setOpenBoxStart.php";

	private string unum;
	private string udid;
	private int idx;

	public SetOpenBoxStartRequest(string unum, int idx)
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
		for(int i = 0; i < count; i++)
		{
			// Index 0 is skipped, so only boxes 1 to 4 of the five parsed are set.
			if (i != 0) {
				user.boxes.SetBox (response.boxes [i]);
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
			return GameString.GetStringFormat("err_setopenboxstart", response.error);
		}
	}
}
