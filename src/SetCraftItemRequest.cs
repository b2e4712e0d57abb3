/*
 * Crafts one recipe by recipe_no, issuing the GET from the constructor. On success it merges
 * returned items into the inventory and returned runes into the rune store, updates gold from
 * base_info, and checks the items for new cores.
 */
using PlayFab.ClientModels;
using Stores;
using System;
using Galrarel;
using UnityEngine;

//제작 요청
[Version("v4")]
public class SetCraftItemRequest : LoaderRequest<SetCraftItemResponse>
{
    private const string ver = "v4";
    private const string target = "/craft/setCraftItem.php";

    private string unum;
    private string udid;
    private string recipe_no;

    public SetCraftItemRequest(string unum, string recipe_no) : base(ver, target)
    {
        this.unum = unum;
        this.recipe_no = recipe_no;

        string dataSource = target.SetParam("u_num", this.unum).AddParam("udid", SystemInfo.deviceUniqueIdentifier).AddParam("recipe_no", this.recipe_no);
        Galrarel.Network.NetworkManager.GET(this, dataSource, ver);
    }

    protected override void OnSuccess()
    {
        base.OnSuccess();
        var user = Reef.user;

        // Items and runes go through separate containers, user.inventory and user.runes, each with
        // its own AddOrUpdateItem.
        int count = response.ilist.Count;
        for (int ix = 0; ix < count; ix++)
        {
            ItemResponse item = response.ilist[ix];
            user.inventory.AddOrUpdateItem(item);
        }

        count = response.rlist.Count;
        for (int ix = 0; ix < count; ix++)
        {
            RuneResponse item = response.rlist[ix];
            user.runes.AddOrUpdateItem(item);
        }

        // Gold is set from the server balance, not reduced by a local recipe cost; a reply
        // without base_info (level 0) leaves it as it is.
        if (response.br.level > 0)
            user.gold = response.br.gold;

        // The core check runs after the inventory update and looks only at item records, not
        // runes.
        NewCharacterManager.CheckNewCore(response.ilist, true);      //창조핵 변경확인
    }

    public override string displayError
    {
        get
        {
            // The base class message takes precedence; otherwise the server error fills
            // err_setitemcraft.
            string ret = base.displayError;
            if (!string.IsNullOrEmpty(ret))
                return ret;
            return Galrarel.GameString.GetStringFormat("err_setitemcraft", response.error);
        }
    }
}
