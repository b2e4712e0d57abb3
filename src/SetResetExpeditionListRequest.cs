/*
 * Pays to reset the expedition list through expedition/setBuyExpeditionList.php, sending a money
 * type and value as plain integers. On success it sets the user's gold from the reply's base info.
 */
using UnityEngine;
using Galrarel;
using Galrarel.Network;

[Version("v4")]
public class SetResetExpeditionListRequest : LoaderRequest<SetResetExpeditionListResponse> 
{
	// 원정 리스트 리셋
	// v4
	private const string ver = "v4";
	// expedition/setBuyExpeditionList.php
	private const string target = "expedition/setBuyExpeditionList.php";
	
	private string unum;
	private string udid;
	private int moneyType;
	private int value;
	
	public SetResetExpeditionListRequest(string unum, int moneyType, int value)
		: base(ver, target)
	{
		this.unum = unum;
		this.moneyType = moneyType;
		this.value = value;
		string url = target.SetParam ("u_num", this.unum);
		url = url.AddParam("udid", SystemInfo.deviceUniqueIdentifier);
		url = url.AddParam("type", this.moneyType);
		url = url.AddParam("value", this.value);
		NetworkManager.GET (this, url, ver);
	}
	
	override protected void OnSuccess ()
	{
		base.OnSuccess ();
		User user = Reef.user;
		// Gold is replaced outright. If base_info was missing, br is a fresh BaseResponse and its
		// gold value is what gets written.
		user.gold = response.br.gold;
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
			return GameString.GetStringFormat("err_setBuyExpeditionList", response.error);
		}
	}
}
