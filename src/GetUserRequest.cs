/*
 * Logs in a stored account. The constructor sends the account type, id, password, push token,
 * device id and app version. On success, the server's identity data is copied into the user's
 * account, the server name and review flag are set, and the account is saved.
 */
using UnityEngine;
using Galrarel.Network;
using Galrarel;

[Version("v4")]
public class GetUserRequest : LoaderRequest<UserResponse>
{
    const string ver    = "v4";
    const string target = "login_new/getUserInfo.php";

    Account account;

    public GetUserRequest(Account account) : base(ver, target)
    {
        this.account = account;

        var uri = target
            .SetParam("u_type", account.utype.ToString())
            .AddParam("o_type", 11)
            .AddParam("udid", SystemInfo.deviceUniqueIdentifier)
            .AddParam("p_key", RemoteNotification.Instance.token)
            .AddParam("id", account.id)
            .AddParam("pw", account.pw)
            .AddParam("c_ver", Application.version);

        NetworkManager.GET(this, uri, ver);
    }

    protected override void OnSuccess()
    {
        base.OnSuccess();

        User user = Reef.user;
        user.account.unum = response.unum;
        user.account.utype = response.utype;
        user.account.uicon = response.uicon;
        user.account.gname = response.gname;
        user.account.nname = response.nname;
        user.account.ustatus = response.ustatus;
        Reef.SetServerName(response.server_name);
        // The review flag is true only when the server's tester value equals 1; any other value
        // clears it.
        ReefSettings.reviewVer = response.tester == 1;

        // Saved last, so the stored record includes every field copied above.
        user.account.Save();
    }

    public override string displayError
    {
        get
        {
            string display = base.displayError;

            if(!string.IsNullOrEmpty(display))
                return display;

			return GameString.GetStringFormat("err_getuser", response.error);
        }
    }
}
