/*
 * Loads the store item list for a user and platform, optionally narrowed to one shop number. On
 * success it sorts the parsed items so callers see them in ascending order.
 */
using UnityEngine;
using Galrarel.Network;
using Galrarel;

[Version("v4")]
public class GetStoreListRequest : LoaderRequest<GetStoreListResponse>
{
    const string ver    = "v4";
    const string target = "shop/getStoreList.php";

    string unum;
    string udid;

    public GetStoreListRequest(string unum, OsType type) : base(ver, target)
    {
        this.unum = unum;

        var uri = target
                .SetParam("u_num", this.unum)
                .AddParam("udid", SystemInfo.deviceUniqueIdentifier)
                .AddParam("platform", (int)type);

        NetworkManager.GET(this, uri, ver);
    }

    /// <summary>
    /// Same query as the first constructor, with a shop_no parameter added.
    /// </summary>
    public GetStoreListRequest(string unum, OsType type, string shopNo) : base(ver, target)
    {
        this.unum = unum;

        var uri = target
            .SetParam("u_num", this.unum)
            .AddParam("udid", SystemInfo.deviceUniqueIdentifier)
            .AddParam("platform", (int)type)
            .AddParam("shop_no", shopNo);

        NetworkManager.GET(this, uri, ver);
    }

    protected override void OnSuccess()
    {
        base.OnSuccess();
        // Sorts in place by ascending order, e.g. orders 3, 1, 2 become 1, 2, 3; List.Sort is not
        // stable, so items with equal order may change places.
        response.list.Sort((a, b) => a.order.CompareTo(b.order));
    }

    public override string displayError
    {
        get
        {
            string display = base.displayError;

            if(!string.IsNullOrEmpty(display))
                return display;

			return GameString.GetStringFormat("err_getstorelist", response.error);
        }
    }
}
