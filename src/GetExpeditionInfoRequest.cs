/*
 * Builds the query from the user number and the device id, then hands this request to
 * NetworkManager.GET inside the constructor, so creating the object starts the call. On success,
 * the reply's expeditions go to the user's expedition state. The error text prefers the base
 * class's message and otherwise formats err_getExpeditionInfo with the server's error.
 */
using UnityEngine;
using Galrarel;
using Galrarel.Network;

/// <summary>
/// The expeditions under way, handed to the user's expedition state.
/// </summary>
[Version("v4")]
public class GetExpeditionInfoRequest : LoaderRequest<GetExpeditionInfoResponse>
{
    const string ver = "v4";
    const string target = "expedition/getExpeditionInfo.php";

    public GetExpeditionInfoRequest(string unum) : base(ver, target)
    {
        var uri = target
            .SetParam("u_num", unum)
            .AddParam("udid", SystemInfo.deviceUniqueIdentifier);

        NetworkManager.GET(this, uri, ver);
    }

    protected override void OnSuccess()
    {
        base.OnSuccess();
        Reef.user.expedition.UpdateDoingExpeditions(response.expeditions);
    }

    public override string displayError
    {
        get
        {
            string display = base.displayError;
            if (!string.IsNullOrEmpty(display))
                return display;

            return GameString.GetStringFormat("err_getExpeditionInfo", response.error);
        }
    }
}
