/*
 * On a successful result, turns each entry of world_info into a WorldResponse and collects them in
 * list in server order; GetWorldRequest then walks that list to update the user's world records.
 */
using Galrarel;
using System.Collections.Generic;

[Version("v4")]
public class GetWorldResponse : ReefResponse
{
    public List<WorldResponse> list;

    public GetWorldResponse() { }

    protected override void FromJson(Dictionary<string, object> json)
    {
        base.FromJson(json);
        if(!result) return;

        list = new List<WorldResponse>();
        var wlist = json.GetList("world_info", false);

        foreach(var w in wlist)
        {
            var response = new WorldResponse();
            response.FromJson(w as Dictionary<string, object>);
            list.Add(response);
        }
    }
}
