/*
 * Stamps the attendance sheet through stemp/setLoginStemp.php, sending only u_num and udid. On
 * success it adds the rewarded items to the inventory, copies the stamp day from the base info and
 * passes the items to the new-core check.
 */
using UnityEngine;
using Galrarel;
using Galrarel.Network;

[Version("v4")]
public class SetLoginStampRequest : LoaderRequest<SetLoginStampResponse> 
{
	// 출석부 도장찍기
	// v4
	private const string ver = "v4";
	// stemp/setLoginStemp.php
	private const string target = "stemp/setLoginStemp.php";

	private string unum;

	public SetLoginStampRequest(string unum)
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
		int count = response.i_list.Count;
		for(int i = 0; i < count; i++)
		{
			ItemResponse data = response.i_list[i];
			user.inventory.AddOrUpdateItem(data);
		}
		
		// br is always created on a successful parse, so this reads its default value when
		// base_info was missing.
		user.loginStampDay = response.br.loginstamp_day;

		// new
		NewCharacterManager.CheckNewCore (response.i_list, true);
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
			return GameString.GetStringFormat("err_setLoginStamp", response.error);
		}
	}
}
