using UnityEngine;
using Galrarel;
using Galrarel.Network;

/// <summary>
/// Changes the profile through setUserInfo, the target the group-name change uses; every field
/// is sent, and the reply's account fields replace the stored ones, as with SetGNameRequest.
/// </summary>
[Version("v4")]
public class SetUserInfoRequest : LoaderRequest<UserResponse>
{
    const string ver = "v4";
    const string target = "login_new/setUserInfo.php";

    public SetUserInfoRequest(string unum, UserType utype, string nname, string gname, string uicon) : base(ver, target)
    {
        var uri = target
            .SetParam("u_num", unum)
            .AddParam("udid", SystemInfo.deviceUniqueIdentifier)
            .AddParam("u_type", utype.ToString())
            .AddParam("n_nm", nname)
            .AddParam("g_nm", gname)
            .AddParam("u_icon", uicon);

        NetworkManager.GET(this, uri, ver);
    }

    protected override void OnSuccess()
    {
        base.OnSuccess();

        var account = Reef.user.account;
        account.utype = response.utype;
        account.uicon = response.uicon;
        account.nname = response.nname;
        account.gname = response.gname;
        account.ustatus = response.ustatus;
        account.Save();
    }

    public override string displayError
    {
        get
        {
            string display = base.displayError;
            if (!string.IsNullOrEmpty(display))
                return display;

            return GameString.GetStringFormat("err_setuser", response.error);
        }
    }
}
