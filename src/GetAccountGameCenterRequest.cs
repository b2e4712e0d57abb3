/*
 * Asks the server for the account tied to a Game Center login. The constructor builds the
 * getAccount query with user type I, the device identifier, the Game Center id, the password and
 * the app version, then passes it to NetworkManager.GET. On success only the returned unum is
 * copied into the stored account, which is then saved.
 */
using UnityEngine;
using Galrarel;
using Galrarel.Network;

public class GetAccountGameCenterRequest : LoaderRequest<GetAccountResponse>
{
    const string ver = "v4";
    const string target = "login_new/getAccount.php";

    public GetAccountGameCenterRequest(string id, string pw) : base(ver, target)
    {
        // 리퀘스트 생성
        string input = target
            .SetParam("u_type", UserType.I.ToString())
            .AddParam("udid", SystemInfo.deviceUniqueIdentifier)
            .AddParam("game_center_id", id)
            .AddParam("pw", pw)
            .AddParam("c_ver", Application.version);
        NetworkManager.GET(this, input, ver);
    }

    protected override void OnSuccess()
    {
        base.OnSuccess();
        User user = Reef.user;
        user.account.unum = response.unum;
        user.account.Save();
    }

    public override string displayError
    {
        get
        {
            string overrideError = base.displayError;
            if (string.IsNullOrEmpty(overrideError) == false)
            {
                return overrideError;
            }
            // Used only when the base class has no message of its own; the server's error text is
            // placed into the localized err_getAccount format.
            return GameString.GetStringFormat("err_getAccount", response.error);
        }
    }

}
