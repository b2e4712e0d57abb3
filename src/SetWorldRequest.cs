/*
 * Sends one world's new status to the server. On success, it copies every world entry in the reply
 * into the user's record, not only the world that was changed, so the local record matches the
 * server's list.
 */
using UnityEngine;
using Galrarel;
using Galrarel.Network;

/// <summary>
/// Sets a world's status (sent as its int value); the reply carries world_info like getWorldInfo.
/// </summary>
[Version("v4")]
public class SetWorldRequest : LoaderRequest<GetWorldResponse>
{
    const string ver = "v4";
    const string target = "world/setWorldInfo.php";

    public SetWorldRequest(string unum, string wno, WorldStatus status) : base(ver, target)
    {
        var uri = target
            .SetParam("u_num", unum)
            .AddParam("udid", SystemInfo.deviceUniqueIdentifier)
            .AddParam("wno", wno)
            .AddParam("status", (int)status);

        NetworkManager.GET(this, uri, ver);
    }

    protected override void OnSuccess()
    {
        base.OnSuccess();
        var user = Reef.user;
        for (int i = 0, max = response.list.Count; i < max; ++i)
        {
            var w = response.list[i];
            user.record.SetWorld(w.wno, w.status);
        }
    }

    public override string displayError
    {
        get
        {
            string display = base.displayError;
            // The base class's error text, when present, is returned before the world-specific
            // message.
            if (!string.IsNullOrEmpty(display))
                return display;

            return GameString.GetStringFormat("err_setWorld", response.error);
        }
    }
}
