/*
 * Buys a shop gacha by id and money type, issuing the GET from the constructor. On success every
 * returned item is merged into the inventory and the items are checked for new cores. No money is
 * deducted locally here; only the item records the server returns are applied.
 */
using System;
using PlayFab.ClientModels;
using Stores;
using Galrarel;
using UnityEngine;

//리소스 변화감지
[Version ("v4")]
public class SetBuyGachaItemRequest : LoaderRequest<SetBuyGachaItemResponse>
{
  	private const string ver = "v4";
	private const string target = "shop/setBuyShopGacha.php";

	private string unum;
	private string udid;
    private int gachaNo;

    public SetBuyGachaItemRequest(string unum, int gachaNo, int money_type) : base (ver, target)
	{
	 	this.unum = unum;
        this.gachaNo = gachaNo;

		// gachaNo is sent as gacha_id, and money_type is passed through unchanged.
		string dataSource = target.SetParam("u_num", this.unum).AddParam("udid", SystemInfo.deviceUniqueIdentifier)
            .AddParam("gacha_id", this.gachaNo).AddParam("money_type", money_type);
        Galrarel.Network.NetworkManager.GET(this, dataSource, ver);
    }

	protected override void OnSuccess()
	{
		base.OnSuccess();
        var user = Reef.user;
        int count = response.ilist.Count;
        for (int ix = 0; ix < count; ix++)
        {
            ItemResponse item = response.ilist[ix];
            user.inventory.AddOrUpdateItem(item);
        }

        NewCharacterManager.CheckNewCore(response.ilist, true);      //창조핵 변경확인
    }

	public override string displayError
	{
		get
		{
			// The base class message takes precedence; otherwise the server error fills
			// err_setbuyshop.
			string ret = base.displayError;
			if (!string.IsNullOrEmpty(ret))
				return ret;
			return Galrarel.GameString.GetStringFormat("err_setbuyshop", response.error);
		}
	}
}
