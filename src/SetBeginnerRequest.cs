/*
 * Sends the beginner-quest request to quest/setBeginner.php as soon as the object is constructed.
 * On success it merges the returned items into the user's inventory, stores the returned beginner
 * quest number as the tutorial number, and then checks those items for new cores.
 */
using PlayFab.ClientModels;
using Stores;
using Galrarel;
using UnityEngine;

// request
public class SetBeginnerRequest : LoaderRequest<SetBeginnerResponse>
{
    private const string ver = "v4";
    private const string target = "quest/setBeginner.php";

    private string unum;
    private string udid;

    public SetBeginnerRequest(string unum) : base(ver, target)
    {
        this.unum = unum;
        // Only u_num and the device identifier from Unity's SystemInfo are sent with this request.
        string dataSource = target.SetParam("u_num", this.unum).AddParam("udid", SystemInfo.deviceUniqueIdentifier);
        // Constructing the object issues the GET at once, so building a request already sends it.
        Galrarel.Network.NetworkManager.GET(this, dataSource, ver);
    }

    protected override void OnSuccess()
    {
        base.OnSuccess();
        var user = Reef.user;
        int count = response.i_list.Count;
        for (int ix = 0; ix < count; ix++)
        {
            ItemResponse item = response.i_list[ix];
            user.inventory.AddOrUpdateItem(item);
        }

        // br is read from base_info; when base_info was missing it holds default values.
        Reef.user.tutorialMgr.tutorial_no = response.br.beginner_quest_no;
        NewCharacterManager.CheckNewCore(response.i_list, true);      //창조핵 변경확인
    }

    public override string displayError
    {
        get
        {
            // A non-empty message from the base class wins; otherwise the server's error value is
            // formatted into a localized string.
            string ret = base.displayError;
            if (!string.IsNullOrEmpty(ret))
                return ret;
            return Galrarel.GameString.GetStringFormat("err_setExpeditionCancel", response.error);
        }
    }
}
