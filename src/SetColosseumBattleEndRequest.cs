/*
 * Reports the end of a colosseum battle by battle number and outcome, issuing the GET from the
 * constructor; success changes no local state here.
 */
using PlayFab.ClientModels;
using Stores;
using Galrarel;
using UnityEngine;

//콜로세움 전투 종료전송
public class SetColosseumBattleEndRequest : LoaderRequest<SetColosseumBattleEndResponse>
{
    private const string ver = "v4";
    private const string target = "/colosseum/setColosseumEnd.php";

    private string u_num;
    private string udid;

    private int b_status;
    private int b_num;

    public SetColosseumBattleEndRequest(string u_num, BattleInfo info) : base(ver, target)
    {
        this.u_num = u_num;
        // The outcome is sent as a status code: Win maps to 2 and every other BattleResultType
        // maps to 3, so a loss, for example, is sent as 3.
        this.b_status = info.result == BattleResultType.Win ? 2 : 3;
        this.b_num = info.b_num;

        string dataSource = target.SetParam("u_num", this.u_num).AddParam("udid", SystemInfo.deviceUniqueIdentifier).AddParam("b_num",this.b_num).AddParam("status",this.b_status);
        Galrarel.Network.NetworkManager.GET(this, dataSource, ver);
    }

    protected override void OnSuccess()
    {
        base.OnSuccess();
    }

    public override string displayError
    {
        get
        {
            // The base class message takes precedence; otherwise the server error fills
            // err_setColosseumEnd.
            string ret = base.displayError;
            if (!string.IsNullOrEmpty(ret))
                return ret;
            return Galrarel.GameString.GetStringFormat("err_setColosseumEnd", response.error);
        }
    }
}
