/*
 * Sends the GET for the soul-piece activations as soon as it is built, with unum and the device id
 * on the query; GetSoulPieceResponse reads the reply.
 */
using UnityEngine;
using Galrarel;
using Galrarel.Network;

/// <summary>
/// The soul-piece activation of each ability group, as setSoulPieceActivation sets it.
/// </summary>
[Version("v4")]
public class GetSoulPieceRequest : LoaderRequest<GetSoulPieceResponse>
{
    const string ver = "v4";
    const string target = "soulpiece/getSoulPieceInfo.php";

    public GetSoulPieceRequest(string unum) : base(ver, target)
    {
        var uri = target
            .SetParam("u_num", unum)
            .AddParam("udid", SystemInfo.deviceUniqueIdentifier);

        NetworkManager.GET(this, uri, ver);
    }

    public override string displayError
    {
        get
        {
            string display = base.displayError;
            if (!string.IsNullOrEmpty(display))
                return display;

            // A base-class message comes first; otherwise the soul-piece error string carries the
            // server's error.
            return GameString.GetStringFormat("err_getSoulPiece", response.error);
        }
    }
}
