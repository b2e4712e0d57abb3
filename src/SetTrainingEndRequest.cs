/*
 * Asks the server to end the training in one slot. On success, it writes every returned slot and
 * character into the local user. The request is sent by GET when it is built, so creating it is
 * enough to start it.
 */
using UnityEngine;
using Galrarel;
using Galrarel.Network;

/// <summary>
/// Ends the training in slot idx; the slots and the trained characters come back.
/// </summary>
[Version("v4")]
public class SetTrainingEndRequest : LoaderRequest<SetTrainingEndResponse>
{
    const string ver = "v4";
    const string target = "training/setTrainingEnd.php";

    public SetTrainingEndRequest(string unum, int idx) : base(ver, target)
    {
        var uri = target
            .SetParam("u_num", unum)
            .AddParam("udid", SystemInfo.deviceUniqueIdentifier)
            .AddParam("train_idx", idx);

        NetworkManager.GET(this, uri, ver);
    }

    protected override void OnSuccess()
    {
        base.OnSuccess();
        var user = Reef.user;
        for (int i = 0, max = response.trainings.Count; i < max; ++i)
            user.training.SetSlot(response.trainings[i]);
        for (int i = 0, max = response.characters.Count; i < max; ++i)
            user.AddorUpdateCharacter(response.characters[i], false);
    }

    public override string displayError
    {
        get
        {
            // The base class's error text takes precedence. The request-specific string, formatted
            // with the server's error, shows only when the base gives none.
            string display = base.displayError;
            if (!string.IsNullOrEmpty(display))
                return display;

            return GameString.GetStringFormat("err_setTrainingEnd", response.error);
        }
    }
}
