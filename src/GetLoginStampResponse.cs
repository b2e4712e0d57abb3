/*
 * Reads the base reply fields first, then, only when result is true, builds one LoginStampResponse
 * for each stemp_info entry in order. After a failed reply, stampList stays null.
 */
using System.Collections.Generic;
using Galrarel;

/// <summary>
/// The month's login stamps, from the stemp_info list.
/// </summary>
[Version("v4")]
public class GetLoginStampResponse : ReefResponse
{
    public List<LoginStampResponse> stampList;

    public GetLoginStampResponse() { }

    protected override void FromJson(Dictionary<string, object> json)
    {
        base.FromJson(json);
        if (!result) return;

        stampList = new List<LoginStampResponse>();
        foreach (var item in json.GetList("stemp_info"))
        {
            var e = new LoginStampResponse();
            // An entry that is not a JSON object is passed on as null.
            e.FromJson(item as Dictionary<string, object>);
            stampList.Add(e);
        }
    }
}
