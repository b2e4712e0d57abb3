/*
 * Loads the user's training state. The constructor passes the query to NetworkManager.GET, and on
 * success each parsed TrainingResponse goes, in list order, to the user's training data through
 * SetSlot.
 */
using UnityEngine;
using Galrarel.Network;
using Galrarel;

[Version("v4")]
public class GetTrainingInfoRequest : LoaderRequest<GetTrainingInfoResponse>
{
    const string ver    = "v4";
    const string target = "training/getTrainingInfo.php";

    string unum;
    string udid;

    public GetTrainingInfoRequest(string unum) : base(ver, target)
    {
        this.unum = unum;

        var uri = target
                .SetParam("u_num", this.unum)
                .AddParam("udid", SystemInfo.deviceUniqueIdentifier);

        NetworkManager.GET(this, uri, ver);
    }

    protected override void OnSuccess()
    {
        base.OnSuccess();

        var user = Reef.user;

        // Makes one SetSlot call per parsed entry: three for a normal reply, since the response
        // builds entries 1 to 3.
        var tcount = response.trainings.Count;
        for(int i = 0; i < tcount; i++)
            user.training.SetSlot(response.trainings[i]);
    }

    public override string displayError
    {
        get
        {
            string display = base.displayError;

            if(!string.IsNullOrEmpty(display))
                return display;

			return GameString.GetStringFormat("err_getTrainingInfo", response.error);
        }
    }
}
