/*
 * Reads the "character_info" array into CharacterResponse objects after the base class has parsed
 * the common reply fields.
 */
using System.Collections.Generic;
using Galrarel;
using Galrarel.Network;
using Galrarel.XML;
using UnityEngine;

[Version("v4")]
public class AddCharInfoResponse : ReefResponse
{
    public List<CharacterResponse> list;

    protected override void FromJson(Dictionary<string, object> json)
    {
        base.FromJson(json);

        // When result is false, list is never created and stays null.
        if (!result)
            return;
        
        list = new List<CharacterResponse>();

        var dataList = json.GetList("character_info");
        foreach(var data in dataList)
        {
            var  response = new CharacterResponse();
            response.FromJson(data as Dictionary<string, object>);
            list.Add(response);
        }
    }
}
