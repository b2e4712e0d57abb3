using System.Collections.Generic;
using Galrarel;

/// <summary>
/// One notice banner, with the banner keys of the event banner list (banner_no, order_by,
/// banner_type, url_1, start_dtm, end_dtm).
/// </summary>
[Version("v4")]
public class NoticeInfoResponse
{
    public int banner_no;
    public int order;
    public int bannerType;
    public string url1;
    public int s_dtm;
    public int e_dtm;

    public NoticeInfoResponse() { }

    public void FromJson(Dictionary<string, object> json)
    {
        banner_no = json.GetInt("banner_no", true);
        order = json.GetInt("order_by", true);
        bannerType = json.GetInt("banner_type", true);
        url1 = json.GetString("url_1", true);
        s_dtm = json.GetInt("start_dtm", true);
        e_dtm = json.GetInt("end_dtm", true);
    }
}
