/*
 * Buys one SpecialShopItem, always sending count 1 with its goods, item and shop numbers. On
 * success the returned items are merged into the inventory, the item's e_val is deducted in its
 * money_type, and new cores are checked.
 */
using System;
using PlayFab.ClientModels;
using Stores;
using Galrarel;
using UnityEngine;

//리소스 변화감지
[Version ("v4")]
public class SetBuySpecialItemRequest : LoaderRequest<SetBuySpecialItemResponse>
{
    private const string ver = "v4";
    private const string target = "shop/setBuySpecialItem.php";

    private string unum;
    private SpecialShopItem item;

    public SetBuySpecialItemRequest(string unum,SpecialShopItem item) : base(ver, target)
    {
        this.unum = unum;
        this.item = item;

        // count is fixed at 1, so the local deduction below is a single e_val and not a multiple.
        string dataSource = target.SetParam("u_num", this.unum).AddParam("udid", SystemInfo.deviceUniqueIdentifier).AddParam("goods_no", this.item.response.goods_no)
                .AddParam("item_no", this.item.response.item_no).AddParam("shop_no", this.item.response.shop_no).AddParam("count", 1);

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
        // Here item is the SpecialShopItem field, because the loop variable's scope has ended; so
        // e_val 300 deducts 300 from that currency.
        user.UseMoney((MoneyType)item.response.money_type, item.response.e_val);

        NewCharacterManager.CheckNewCore(response.i_list, true);      //창조핵 변경확인
    }

    public override string displayError
    {
        get
        {
            string ret = base.displayError;
            if (!string.IsNullOrEmpty(ret))
                return ret;
            return Galrarel.GameString.GetStringFormat("err_setBuySpecialItem", response.error);
        }
    }
}
