/*
 * Sends the user number and the device id through NetworkManager.GET from the constructor, and
 * parses the reply into GetItemInvenResponse. On success, every listed item is added to or updated
 * in the user's inventory. Errors fall back to err_getItemInven with the server's error.
 */
using UnityEngine;
using Galrarel;
using Galrarel.Network;

/// <summary>
/// The whole inventory; each item is added to the user's inventory or updates the one there.
/// </summary>
[Version("v4")]
public class GetItemInvenRequest : LoaderRequest<GetItemInvenResponse>
{
    const string ver = "v4";
    const string target = "item/getItemInfo.php";

    public GetItemInvenRequest(string unum) : base(ver, target)
    {
        var uri = target
            .SetParam("u_num", unum)
            .AddParam("udid", SystemInfo.deviceUniqueIdentifier);

        NetworkManager.GET(this, uri, ver);
    }

    protected override void OnSuccess()
    {
        base.OnSuccess();
        // Items are applied one by one in reply order; items the user holds but the reply leaves
        // out are not removed here.
        var user = Reef.user;
        for (int i = 0, max = response.list.Count; i < max; ++i)
            user.inventory.AddOrUpdateItem(response.list[i]);
    }

    public override string displayError
    {
        get
        {
            string display = base.displayError;
            if (!string.IsNullOrEmpty(display))
                return display;

            return GameString.GetStringFormat("err_getItemInven", response.error);
        }
    }
}
