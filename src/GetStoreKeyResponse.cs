/*
 * Reads the key string from a successful reply; on a failed result, key is left unassigned.
 */
using Galrarel;
using System;
using System.Collections.Generic;

[Version("v4")]
public class GetStoreKeyResponse : ReefResponse
{
    public string key;

    public GetStoreKeyResponse() { }

    protected override void FromJson(Dictionary<string, object> json)
    {
        base.FromJson(json);
        if(!result) return;

        key = json.GetString("key");
    }
}
