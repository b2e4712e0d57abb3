/*
 * Holds one party entry from a reply: type, index, leader index, set number, five character
 * numbers and a status. FromJson fills all of them and returns true, or returns false for null
 * json.
 */
using Galrarel;
using System;
using System.Collections.Generic;

[Version("v4")]
public class PartyResponse
{
    /// <summary>
    /// These initial values, type 1 and empty character numbers, remain only when FromJson is given
    /// null.
    /// </summary>
    public int type = 1;
    public int p_idx;
    public int leader_idx;
    public int set;
    public string char_no_0 = string.Empty;
    public string char_no_1 = string.Empty;
    public string char_no_2 = string.Empty;
    public string char_no_3 = string.Empty;
    public string char_no_4 = string.Empty;
    public PartyStatus status;

    public PartyResponse() { }
    public bool FromJson(Dictionary<string, object> json)
    {
        if(json == null) return false;

        type = json.GetInt("type");
        p_idx = json.GetInt("p_idx");
        leader_idx = json.GetInt("leader_idx");
        set = json.GetInt("set");
        char_no_0 = json.GetString("char_no_0");
        char_no_1 = json.GetString("char_no_1");
        char_no_2 = json.GetString("char_no_2");
        char_no_3 = json.GetString("char_no_3");
        char_no_4 = json.GetString("char_no_4");
        status = (PartyStatus)json.GetInt("status");

        return true;
    }
}
