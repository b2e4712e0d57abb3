using UnityEngine;
using Galrarel;
using Galrarel.Network;

/// <summary>
/// Buys a fresh special-shop list for shop level shopLv, paying money in moneyType (sent as its
/// int value). The reply is the new list as getSpecialItemList gives it; the price is taken
/// locally and the reset time and count follow base_info.
/// </summary>
[Version("v4")]
public class SpecialShopResetRequest : LoaderRequest<GetSpecialShopListResponse>
{
    const string ver = "v4";
    const string target = "shop/setSpecialShopReset.php";

    MoneyType moneyType;
    int money;

    public SpecialShopResetRequest(string unum, int shopLv, MoneyType moneyType, int money) : base(ver, target)
    {
        this.moneyType = moneyType;
        this.money = money;

        var uri = target
            .SetParam("u_num", unum)
            .AddParam("udid", SystemInfo.deviceUniqueIdentifier)
            .AddParam("shop_lv", shopLv)
            .AddParam("money_type", (int)moneyType)
            .AddParam("value", money);

        NetworkManager.GET(this, uri, ver);
    }

    protected override void OnSuccess()
    {
        base.OnSuccess();
        var user = Reef.user;
        user.UseMoney(moneyType, money);
        user.lastSpecialShopReset = response.br.special_create_dtm;
        user.specialResetCnt = response.br.special_reset_cnt;
    }

    public override string displayError
    {
        get
        {
            string display = base.displayError;
            if (!string.IsNullOrEmpty(display))
                return display;

            return GameString.GetStringFormat("err_resetSpecialShop", response.error);
        }
    }
}
