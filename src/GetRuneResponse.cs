/*
 * Turns the rune reply into a list: each rune_info entry, in the server's order, is parsed into
 * its own RuneResponse.
 */
using System.Collections.Generic;
using Galrarel;

/// <summary>
/// Every rune, from rune_info.
/// </summary>
[Version("v4")]
public class GetRuneResponse : ReefResponse
{
    public List<RuneResponse> list;

    public GetRuneResponse() { }

    protected override void FromJson(Dictionary<string, object> json)
    {
        base.FromJson(json);
        // A failed reply leaves list null rather than empty.
        if (!result) return;

        list = new List<RuneResponse>();
        foreach (var item in json.GetList("rune_info"))
        {
            var e = new RuneResponse();
            e.FromJson(item as Dictionary<string, object>);
            list.Add(e);
        }
    }
}
