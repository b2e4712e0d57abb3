using System.Collections.Generic;
using Galrarel;

/// <summary>
/// The notice banners, from res_notice_banner_list; a reply without it gives an empty list.
/// </summary>
[Version("v4")]
public class GetNoticeInfoResponse : ReefResponse
{
    public List<NoticeInfoResponse> list;

    public GetNoticeInfoResponse() { }

    protected override void FromJson(Dictionary<string, object> json)
    {
        base.FromJson(json);
        if (!result) return;

        list = new List<NoticeInfoResponse>();
        if (!json.ContainsKey("res_notice_banner_list")) return;
        foreach (var item in json.GetList("res_notice_banner_list", false))
        {
            var notice = new NoticeInfoResponse();
            notice.FromJson(item as Dictionary<string, object>);
            list.Add(notice);
        }
    }
}
