/*
 * Reports an experience-gain type to player/setPlayerExp.php and, on success, overwrites the
 * user's level, exp and ap with the server's base info. The type enum is sent as its integer
 * value, and the constructor starts the GET right away.
 */
using UnityEngine;
using Galrarel;
using Galrarel.Network;

public class SetPlayerExpRequest : LoaderRequest<SetPlayerExpResponse> 
{
	// 경험치 획득 경로 추가
	// v4
	private const string ver = "v4";
	// player/setPlayerExp.php
	private const string target = "player/setPlayerExp.php";
	
	private string unum;
	private string udid;

	public SetPlayerExpRequest(string unum, PlayerExpType type)
		: base(ver, target)
	{
		this.unum = unum;
		string url = target.SetParam ("u_num", this.unum);
		url = url.AddParam("udid", SystemInfo.deviceUniqueIdentifier);
		url = url.AddParam("type", (int)type);
		NetworkManager.GET (this, url, ver);
	}

	override protected void OnSuccess ()
	{
		base.OnSuccess ();
		// 레벨
		// 경험치
		// AP

		User user = Reef.user;
		// These values replace the client's rather than adding to them; when base_info is absent
		// they take BaseResponse defaults.
		user.level = response.br.level;
		user.exp = response.br.exp;
		user.ap = response.br.ap;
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
			return GameString.GetStringFormat("err_setplayerexp", response.error);
		}
	}
}
