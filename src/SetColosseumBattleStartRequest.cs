/*
 * Starts a colosseum battle in the given class, sent as colosseum_class by the constructor's GET.
 * The battle number comes back in SetColosseumBattleStartResponse.b_num, and the end request sends
 * a b_num taken from BattleInfo.
 */
using PlayFab.ClientModels;
using Stores;
using Newtonsoft.Json;
using Galrarel;
using UnityEngine;

// 콜로세움 전투시작
public class SetColosseumBattleStartRequest : LoaderRequest<SetColosseumBattleStartResponse>
{
    private const string ver = "v4";
    private const string target = "/colosseum/setColosseumStart.php";

    private string u_num;
    private string udid;

    private int classNumber;

	public SetColosseumBattleStartRequest(string u_num, int classNumber) : base (ver, target)
    {
        this.u_num = u_num;
        this.classNumber = classNumber;

        string dataSource = target.SetParam("u_num", this.u_num).AddParam("udid", SystemInfo.deviceUniqueIdentifier).AddParam("colosseum_class",this.classNumber);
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
			// err_setColosseumStart.
			string ret = base.displayError;
			if (!string.IsNullOrEmpty(ret))
				return ret;
			return Galrarel.GameString.GetStringFormat("err_setColosseumStart", response.error);
		}
	}
}
