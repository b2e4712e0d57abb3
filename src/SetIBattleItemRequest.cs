/*
 * Saves the battle item pocket: the constructor's GET sends the pocket's level and its four slot
 * item numbers. On success the local pocket is rebuilt from the level and four slots the server
 * returns.
 */
using PlayFab.ClientModels;
using Stores;
using System;
using Galrarel;
using UnityEngine;

//인벤토리 변경
[Version("v4")]
public class SetIBattleItemRequest : LoaderRequest<GetBattleItemResponse>
{
    private const string ver = "v4";
    private const string target = "battle_item/setBattleItem.php";

    private string unum;
    private string udid;

    public SetIBattleItemRequest(string unum, ItemPocket pocket) : base(ver, target)
    {
        this.unum = unum;

        string dataSource = target.SetParam("u_num", this.unum).AddParam("udid", SystemInfo.deviceUniqueIdentifier).AddParam("lv", (int)pocket.lv);
        for(int i = 0; i < 4; ++i)
        {
            var slot = pocket.GetSlot(i);
            // Empty slots are sent as "0"; for example, with items only in slots 0 and 2, their
            // inum values go in i_num_0 and i_num_2, and i_num_1 and i_num_3 carry "0".
            dataSource = dataSource.AddParam(string.Format("i_num_{0}", i), slot.item == null ? "0" : slot.inum);
        }

        Galrarel.Network.NetworkManager.GET(this, dataSource, ver);
    }

    protected override void OnSuccess()
    {
        base.OnSuccess();
        var user = Reef.user;
        // Init receives the server's level and slot values in slot order 0 to 3, not the local
        // pocket's values.
        user.pocket.Init(response.lv, new string[] { response.slot_0, response.slot_1, response.slot_2, response.slot_3 });
    }

    public override string displayError
    {
        get
        {
            // The base class message takes precedence; otherwise the server error fills
            // err_getbattleitem.
            string ret = base.displayError;
            if (!string.IsNullOrEmpty(ret))
                return ret;
            return Galrarel.GameString.GetStringFormat("err_getbattleitem", response.error);
        }
    }
}
