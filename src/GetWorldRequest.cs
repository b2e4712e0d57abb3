/*
 * Loads the user's world list. On success it records each world's number and status in the user's
 * record through SetWorld, in the order the server sent them.
 */
using UnityEngine;
using Galrarel.Network;
using Galrarel;

[Version("v4")]
public class GetWorldRequest : LoaderRequest<GetWorldResponse>
{
    const string ver    = "v4";
    const string target = "world/getWorldInfo.php";

    string unum;
    string udid;

    public GetWorldRequest(string unum) : base(ver, target)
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
        var wcount = response.list.Count;

        // An empty list makes no SetWorld calls; duplicate world numbers are passed on in order,
        // with the later one applied last.
        for(int i = 0; i < wcount; i++)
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

            if(!string.IsNullOrEmpty(display))
                return display;
			
			return GameString.GetStringFormat("err_getworld", response.error);
        }
    }
}
