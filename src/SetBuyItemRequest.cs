/*
 * Buys count units of a ShopItem by sending its shop, goods and item numbers. On success it
 * deducts the price locally, merges the returned items into the inventory, and then checks those
 * items for new cores.
 */
using System;
using PlayFab.ClientModels;
using Stores;
using Galrarel;
using UnityEngine;

//리소스 변화감지
[Version ("v4")]
public class SetBuyItemRequest : LoaderRequest<SetBuyItemResponse>
{
  	private const string ver = "v4";
	private const string target = "shop/setBuyShopItem.php";

	private string unum;
	private string udid;
    private ShopItem item;
    /// <summary>
    /// count is held as SecInt and converted back to int when the price is computed.
    /// </summary>
    private SecInt count = 0;

    public SetBuyItemRequest(string unum, ShopItem item, int count) : base (ver, target)
	{
	 	this.unum = unum;
        this.item = item;
        this.count = count;

		string dataSource = target.SetParam("u_num", this.unum).AddParam("udid", SystemInfo.deviceUniqueIdentifier)
            .AddParam("shop_no",item.response.shop_no).AddParam("goods_no",item.response.goods_no).AddParam("item_no",item.response.item_no).AddParam("count",count);

        Galrarel.Network.NetworkManager.GET(this, dataSource, ver);
    }

	protected override void OnSuccess()
	{
		base.OnSuccess();
        var user = Reef.user;
        // The charge is e_val times count in the currency named by money_type; for example, e_val
        // 150 and count 3 deduct 450. The amount comes from the local shop data, not from a server
        // balance.
        user.UseMoney((MoneyType)item.response.money_type, item.response.e_val * (int)count);
        int itemCount = response.ilist.Count;
        for (int ix = 0; ix < itemCount; ix++)
        {
            ItemResponse itemResponse = response.ilist[ix];
            user.inventory.AddOrUpdateItem(itemResponse);
        }

        // The core check runs after the inventory update and uses the same returned list.
        NewCharacterManager.CheckNewCore(response.ilist, true);      //창조핵 변경확인
    }

    public override string displayError
	{
		get
		{
			string ret = base.displayError;
			if (!string.IsNullOrEmpty(ret))
				return ret;
			return Galrarel.GameString.GetStringFormat("err_setbuyshop", response.error);
		}
	}
}
