using UnityEngine;
using Galrarel;
using Galrarel.Network;

/// <summary>
/// Asked before patching, with no user yet: only the device and the client version are sent.
/// </summary>
[Version("v4")]
public class GetServerStatusRequest : LoaderRequest<GetServerStatusResponse>
{
    const string ver = "v4";
    const string target = "etc/getServerStatus.php";

    public GetServerStatusRequest() : base(ver, target)
    {
        var uri = target
            .SetParam("udid", SystemInfo.deviceUniqueIdentifier)
            .AddParam("c_ver", Application.version);

        NetworkManager.GET(this, uri, ver);
    }

    public override string displayError
    {
        get
        {
            string display = base.displayError;
            if (!string.IsNullOrEmpty(display))
                return display;

            return GameString.GetStringFormat("err_getServerStatus", response.error);
        }
    }
}
