/*
 * Registers a new user. The constructor sends the account's type and nickname along with device
 * and push data. OnSuccess copies the server's answer back into that same Account, stores it on
 * Reef.user and saves it, then applies the server name and the review flag.
 */
using Galrarel;
using Galrarel.Network;
using UnityEngine;

[Version("v4")]
public class AddUserRequest : LoaderRequest<UserResponse>
{
    const string ver = "v4";
    const string target = "login_new/addUserInfo.php";

	Account account;

	public AddUserRequest(Account account)
		: base(ver, target)
	{
		this.account = account;

		// google_id and game_center_id are sent as empty strings. c_ver is Application.version.
		var uri = target.SetParam("u_type", account.utype.ToString())
						 .AddParam("n_nm", account.nname)
						 .AddParam("o_type", 11)
                         .AddParam("udid", SystemInfo.deviceUniqueIdentifier)
                         .AddParam("p_key", RemoteNotification.Instance.token)
                         .AddParam("google_id", string.Empty)
                         .AddParam("game_center_id", string.Empty)
                         .AddParam("c_ver", Application.version);

		NetworkManager.GET(this, uri, ver);
	}

	protected override void OnSuccess ()
	{
		base.OnSuccess ();

		account.unum = this.response.unum;
		account.utype = this.response.utype;
		account.uicon = this.response.uicon;
		account.gname = this.response.gname;
		account.nname = this.response.nname;
		account.ustatus = this.response.ustatus;
		account.id = this.response.id;
		account.pw = this.response.pw;

		// The Account passed in is changed in place rather than replaced, so a caller holding it
		// sees the server values.
		Reef.user.account = account;
		
		// 계정에 관한 정보만 저장
		Reef.user.account.Save();

        // 서버별 구분 prefix
        Reef.SetServerName(response.server_name); 
        
        // reviewVer becomes true only when the server's tester value is exactly 1.
        ReefSettings.reviewVer = response.tester == 1;
    }

    public override string displayError
    {
        get
        {
            var error = base.displayError;
            if(!string.IsNullOrEmpty(error))
                return error;

            return GameString.GetStringFormat("err_adduser", response.error);
        }
    }
}
