/*
 * Sends a disconnect call for a user, with the DisconnectType cast to int as u_status. The GET
 * goes out from the constructor, and no success handling is added beyond the base class.
 */
using Galrarel;
using Galrarel.Network;
using UnityEngine;

[Version("v4")]
public class DisUserRequest : LoaderRequest<DisUserResponse>
{
    const string ver = "v4";
    const string target = "login_new/disUserInfo.php";

	DisconnectType type = DisconnectType.None;

    public DisUserRequest(string unum, DisconnectType type)
        : base(ver, target)
	{
		this.type = type;
		string uri = target.SetParam("u_num", unum).AddParam("udid", SystemInfo.deviceUniqueIdentifier).AddParam("u_status", (int)this.type);
		NetworkManager.GET(this, uri, ver);
	}

	public override string displayError
	{
		get
		{
			var error = base.displayError;
            if(!string.IsNullOrEmpty(error))
                return error;

            // Only when the base message is empty does it fall back to "err_disuser" formatted
            // with the server error.
            return GameString.GetStringFormat("err_disuser", response.error);
		}
	}
}
