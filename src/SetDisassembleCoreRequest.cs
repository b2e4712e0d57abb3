/*
 * Disassembles one item by sending it to item/delCardInfo.php as the single entry of an indexed
 * list, and reuses SetItemSellResponse to read the reply. On success the returned items are merged
 * into the inventory, addGold is added to gold, and new cores are checked.
 */
using PlayFab.ClientModels;
using Stores;
using Galrarel;
using UnityEngine;

//해체
public class SetDisassembleCoreRequest : LoaderRequest<SetItemSellResponse>
{
    private const string ver = "v4";
    private const string target = "item/delCardInfo.php";

    private string ii_num;
    private string item_no;
    
    public SetDisassembleCoreRequest(string unum, string num, string item_no) : base(ver, target)
    {
        this.ii_num = num;
        this.item_no = item_no;

        // Only index 0 is filled, with count 1, so each request sends one unit of one item.
        string dataSource = target.SetParam("u_num", unum).AddParam("udid", SystemInfo.deviceUniqueIdentifier).AddParam("i_num_0", ii_num).AddParam("item_no_0", this.item_no).AddParam("item_cnt_0", 1);
        Galrarel.Network.NetworkManager.GET(this, dataSource, ver);
    }

    protected override void OnSuccess()
    {
        base.OnSuccess();
        var user = Reef.user;
        int count = response.list.Count;
        for (int ix = 0; ix < count; ix++)
        {
            ItemResponse item = response.list[ix];
            user.inventory.AddOrUpdateItem(item);
        }
        // Gold is increased by the returned amount rather than replaced; for example, 1000 gold
        // plus an addGold of 250 gives 1250.
        user.gold += response.addGold;
        NewCharacterManager.CheckNewCore(response.list, true);      //창조핵 변경확인
    }

    public override string displayError
    {
        get
        {
            string ret = base.displayError;
            if (!string.IsNullOrEmpty(ret))
                return ret;
            return Galrarel.GameString.GetStringFormat("err_sellitem", response.error);
        }
    }
}
