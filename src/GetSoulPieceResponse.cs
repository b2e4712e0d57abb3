/*
 * Parses the soul-piece reply: after the base class reports success, each soulpiece_info entry
 * becomes one SoulPieceResponse, in the server's order.
 */
using System.Collections.Generic;
using Galrarel;

/// <summary>
/// The soul-piece activations, from soulpiece_info.
/// </summary>
[Version("v4")]
public class GetSoulPieceResponse : ReefResponse
{
    public List<SoulPieceResponse> list;

    public GetSoulPieceResponse() { }

    protected override void FromJson(Dictionary<string, object> json)
    {
        base.FromJson(json);
        // On failure list is left null, not an empty list.
        if (!result) return;

        list = new List<SoulPieceResponse>();
        foreach (var item in json.GetList("soulpiece_info"))
        {
            var e = new SoulPieceResponse();
            e.FromJson(item as Dictionary<string, object>);
            list.Add(e);
        }
    }
}
