/*
 * Sends the user number and the device id through NetworkManager.GET from the constructor, and
 * parses the reply into GetNoticeInfoResponse. On success, the notice manager's list is replaced.
 * Errors fall back to err_getNoticeInfo with the server's error.
 */
using UnityEngine;
using Galrarel;
using Galrarel.Network;

/// <summary>
/// The notice banners; they replace the notices the user's notice manager holds.
/// </summary>
[Version("v4")]
public class GetNoticeInfoRequest : LoaderRequest<GetNoticeInfoResponse>
{
    const string ver = "v4";
    const string target = "notice/getNoticeBannerList.php";

    public GetNoticeInfoRequest(string unum) : base(ver, target)
    {
        var uri = target
            .SetParam("u_num", unum)
            .AddParam("udid", SystemInfo.deviceUniqueIdentifier);

        NetworkManager.GET(this, uri, ver);
    }

    protected override void OnSuccess()
    {
        base.OnSuccess();
        // The reply's list is assigned rather than copied, so the notice manager and this response
        // share one list object. A reply without banners sets an empty list, not null.
        Reef.user.noticeMgr.noticeList = response.list;
    }

    public override string displayError
    {
        get
        {
            string display = base.displayError;
            if (!string.IsNullOrEmpty(display))
                return display;

            return GameString.GetStringFormat("err_getNoticeInfo", response.error);
        }
    }
}
