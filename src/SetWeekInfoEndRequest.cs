using UnityEngine;
using Galrarel;
using Galrarel.Network;

/// <summary>
/// Ends the day-of-week dungeon run b_num with status (the battle result) for party p_idx. As
/// with the tower end, base_info carries the new totals: the user takes them and br keeps the
/// gold and exp gained, which the battle shows as its reward.
/// </summary>
[Version("v4")]
public class SetWeekInfoEndRequest : LoaderRequest<SetWeekInfoEndResponse>
{
    const string ver = "v4";
    const string target = "week/setWeekEnd.php";

    public SetWeekInfoEndRequest(string unum, int b_num, int status, int p_idx) : base(ver, target)
    {
        var uri = target
            .SetParam("u_num", unum)
            .AddParam("udid", SystemInfo.deviceUniqueIdentifier)
            .AddParam("b_num", b_num)
            .AddParam("status", status)
            .AddParam("p_idx", p_idx);

        NetworkManager.GET(this, uri, ver);
    }

    protected override void OnSuccess()
    {
        base.OnSuccess();
        var user = Reef.user;
        var br = response.br;

        int gold = br.gold;
        br.gold = gold - user.gold;
        user.gold = gold;

        int exp = br.exp;
        br.exp = br.level == user.level ? exp - user.exp : exp;
        user.level = br.level;
        user.exp = exp;

        for (int i = 0, max = response.items.Count; i < max; ++i)
            user.inventory.AddOrUpdateItem(response.items[i]);
        NewCharacterManager.CheckNewCore(response.items, true);
    }

    public override string displayError
    {
        get
        {
            string display = base.displayError;
            if (!string.IsNullOrEmpty(display))
                return display;

            return GameString.GetStringFormat("err_setWeekInfoEnd", response.error);
        }
    }
}
