/*
 * Asks the server to start a day-of-week dungeon battle for the named dungeon. This request stores
 * nothing on the user itself, so the caller must read the battle number from the response to end
 * the run later.
 */
using UnityEngine;
using Galrarel;
using Galrarel.Network;

/// <summary>
/// Starts a day-of-week dungeon battle; the reply's b_num goes back with setWeekEnd.
/// </summary>
[Version("v4")]
public class SetWeekInfoStartRequest : LoaderRequest<SetWeekInfoStartResponse>
{
    const string ver = "v4";
    const string target = "week/setWeekStart.php";

    public SetWeekInfoStartRequest(string unum, string dungeon) : base(ver, target)
    {
        var uri = target
            .SetParam("u_num", unum)
            .AddParam("udid", SystemInfo.deviceUniqueIdentifier)
            .AddParam("dungeon", dungeon);

        NetworkManager.GET(this, uri, ver);
    }

    public override string displayError
    {
        get
        {
            string display = base.displayError;
            // Any error text from the base class is returned before this request's own message.
            if (!string.IsNullOrEmpty(display))
                return display;

            return GameString.GetStringFormat("err_setWeekInfoStart", response.error);
        }
    }
}
