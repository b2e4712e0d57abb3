/*
 * Fetches the user's tower progress. On success it stores the number parsed from the reply in
 * Reef.user.tower_floor; the query carries the user number and device id.
 */
using Galrarel;
using Galrarel.Network;
using UnityEngine;

public class GetTowerInfoRequest : LoaderRequest<GetTowerInfoResponse>
{
    const string ver    = "v4";
    const string target = "/titan_top/getTitanTop.php";

    string unum;
    string udid;

    public GetTowerInfoRequest(string unum) : base(ver, target)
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
        // Runs after the base success handling and uses the t_num read from dungeon_info.
        Reef.user.tower_floor = response.t_num;
    }

    public override string displayError
    {
        get
        {
            string display = base.displayError;

            if(!string.IsNullOrEmpty(display))
                return display;

			return GameString.GetStringFormat("err_GetTowerInfo", response.error);
        }
    }
}
