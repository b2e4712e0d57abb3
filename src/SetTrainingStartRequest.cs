using UnityEngine;
using Galrarel;
using Galrarel.Network;

/// <summary>
/// Puts a character in training slot idx (sent as train_idx, as the titan training end does); the
/// reply carries the three slots as getTrainingInfo does.
/// </summary>
[Version("v4")]
public class SetTrainingStartRequest : LoaderRequest<GetTrainingInfoResponse>
{
    const string ver = "v4";
    const string target = "training/setTrainingStart.php";

    public SetTrainingStartRequest(string unum, string char_no, int idx) : base(ver, target)
    {
        var uri = target
            .SetParam("u_num", unum)
            .AddParam("udid", SystemInfo.deviceUniqueIdentifier)
            .AddParam("char_no", char_no)
            .AddParam("train_idx", idx);

        NetworkManager.GET(this, uri, ver);
    }

    protected override void OnSuccess()
    {
        base.OnSuccess();
        var user = Reef.user;
        for (int i = 0, max = response.trainings.Count; i < max; ++i)
            user.training.SetSlot(response.trainings[i]);
    }

    public override string displayError
    {
        get
        {
            string display = base.displayError;
            if (!string.IsNullOrEmpty(display))
                return display;

            return GameString.GetStringFormat("err_setTrainingStart", response.error);
        }
    }
}
