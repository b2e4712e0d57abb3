using System.Collections.Generic;
using Galrarel;

/// <summary>
/// One world_info entry: the world number and its status (0 Lock, 1 Open, 2 Clear).
/// </summary>
[Version("v4")]
public class WorldResponse
{
    public string wno;
    public WorldStatus status;

    public WorldResponse() { }

    public void FromJson(Dictionary<string, object> json)
    {
        wno = json.GetString("wno");
        status = (WorldStatus)json.GetInt("status");
    }
}
