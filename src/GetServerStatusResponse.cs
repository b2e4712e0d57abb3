using System.Collections.Generic;
using Galrarel;

/// <summary>
/// Whether the server is out of service (is_out "1") and the notice to show then (msg).
/// </summary>
[Version("v4")]
public class GetServerStatusResponse : ReefResponse
{
    public bool isOut;
    public string msg;

    public GetServerStatusResponse() { }

    protected override void FromJson(Dictionary<string, object> json)
    {
        base.FromJson(json);
        if (!result) return;

        isOut = json.GetInt("is_out") == 1;
        msg = json.GetString("msg");
    }
}
