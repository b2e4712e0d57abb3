/*
 * Parses the initial game reply: on success it reads the AP interval, an optional chat URL and the
 * base_info table into a BaseResponse.
 */
using Galrarel;
using System;
using System.Collections.Generic;

[Version("v4")]
public class InitGameResponse : ReefResponse
{
    public BaseResponse br;
    public int ap_sec;
    public string chat_url;

    public InitGameResponse() { }
    protected override void FromJson(Dictionary<string, object> json)
    {
        base.FromJson(json);
        if(!result) return;

        br = new BaseResponse();
        ap_sec = json.GetInt("ap_sec", false);

        // Without a chat_url key, chat_url stays null.
        if(json.ContainsKey("chat_url"))
            chat_url = json.GetString("chat_url", false);

        if(json.ContainsKey("base_info"))
            br.FromJson(json.GetTable("base_info"));
    }
}
