/*
 * Sends the user number and the device id through NetworkManager.GET from the constructor, and
 * parses the reply into GetRuneResponse. On success, each listed rune is added to or updated in
 * the user's runes. Errors fall back to err_getRune with the server's error.
 */
using UnityEngine;
using Galrarel;
using Galrarel.Network;

/// <summary>
/// Every rune the user owns, added to or updating the user's runes.
/// </summary>
[Version("v4")]
public class GetRuneRequest : LoaderRequest<GetRuneResponse>
{
    const string ver = "v4";
    const string target = "rune/getRuneInfo.php";

    public GetRuneRequest(string unum) : base(ver, target)
    {
        var uri = target
            .SetParam("u_num", unum)
            .AddParam("udid", SystemInfo.deviceUniqueIdentifier);

        NetworkManager.GET(this, uri, ver);
    }

    protected override void OnSuccess()
    {
        base.OnSuccess();
        // Runes are applied in reply order; runes the user holds but the reply leaves out are not
        // removed here.
        var user = Reef.user;
        for (int i = 0, max = response.list.Count; i < max; ++i)
            user.runes.AddOrUpdateItem(response.list[i]);
    }

    public override string displayError
    {
        get
        {
            string display = base.displayError;
            if (!string.IsNullOrEmpty(display))
                return display;

            return GameString.GetStringFormat("err_getRune", response.error);
        }
    }
}
