/*
 * Reads chat_tot into maxChannel only on a successful reply that contains it. Otherwise maxChannel
 * keeps its -1 default.
 */
using System.Collections.Generic;
using Galrarel;

[Version("v4")]
public class GetChatMaxChannelResponse : ReefResponse
{
    public int maxChannel = -1;

    protected override void FromJson(Dictionary<string, object> json)
    {
        base.FromJson(json);
        if (result == false)
        {
            return;
        }
        if (json.ContainsKey("chat_tot"))
        {
            this.maxChannel = json.GetInt("chat_tot", false);
        }

    }
}
