using System.Collections.Generic;
using Galrarel;

/// <summary>
/// One soulpiece_info entry: the activation string of an ability group.
/// </summary>
[Version("v4")]
public class SoulPieceResponse
{
    public int ability_group;
    public string activation;

    public SoulPieceResponse() { }

    public void FromJson(Dictionary<string, object> json)
    {
        ability_group = json.GetInt("ability_group");
        activation = json.GetString("activation");
    }
}
