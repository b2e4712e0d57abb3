/*
 * Looks up an account by plain id and password, with user type P, and on success stores the unum,
 * id and pw returned in idpw_info. Unlike the Game Center and Google variants, which keep only
 * unum, it also overwrites the stored id and pw with the server's values.
 */
using UnityEngine;
using Galrarel;
using Galrarel.Network;

public class GetAccountRequest : LoaderRequest<GetAccountResponse>
{
    const string ver = "v4";
    const string target = "login_new/getAccount.php";

    public GetAccountRequest(string id, string pw) : base(ver, target)
    {
        // 리퀘스트 생성
        string input = target
            .SetParam("u_type", UserType.P.ToString())
            .AddParam("udid", SystemInfo.deviceUniqueIdentifier)
            .AddParam("id", id)
            .AddParam("pw", pw)
            .AddParam("c_ver", Application.version);
        // The request is handed to NetworkManager from inside the constructor, so only the values
        // passed in here can affect the query.
        NetworkManager.GET(this, input, ver);
    }

    /// <summary>
    /// Copies unum, id and pw before Save so all three are written together. They come from the
    /// idpw_info table and stay null when that table was absent from the reply.
    /// </summary>
    protected override void OnSuccess()
    {

        base.OnSuccess();

        User user = Reef.user;

        user.account.unum = response.unum;
        user.account.id = response.id;
        user.account.pw = response.pw;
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
            return GameString.GetStringFormat("err_getAccount", response.error);
        }
    }

}
