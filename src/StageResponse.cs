/*
 * Parses area and field records from server dictionaries into plain objects. Both FromJson methods
 * return false and keep their defaults when given null.
 */
using Galrarel;
using SimpleJSON;
using System;
using System.Collections.Generic;
using UnityEngine;

#region Area
[Version("v4")]
public class AreaResponse
{
    public string ano = string.Empty;
    public int end_cnt = 0;
    public AreaStatus status = AreaStatus.None;
    public int mission_cnt_1 = 0;
    public int mission_cnt_2 = 0;
    public int mission_cnt_3 = 0;
    public int mission_rw = 0;

    public bool FromJson(Dictionary<string, object> json)
    {
        if (json == null)
            return false;

        ano = json.GetString("ano");
        // end_cnt is filled from the "clear_cnt" key.
        end_cnt = json.GetInt("clear_cnt");
        // The int is cast straight to AreaStatus without a range check.
        status = (AreaStatus)json.GetInt("status");
        mission_cnt_1 = json.GetInt("mission_cnt_1");
        mission_cnt_2 = json.GetInt("mission_cnt_2");
        mission_cnt_3 = json.GetInt("mission_cnt_3");
        mission_rw = json.GetInt("mission_rw");

        return true;
    }
}
#endregion
#region Field
[Version("v4")]
public class FieldResponse
{
    public string wno = string.Empty;
    public string fno = string.Empty;
    public int clear_cnt = 0;
    public FieldStatus status = FieldStatus.None;

    public bool FromJson(Dictionary<string, object> json)
    {
        if (json == null)
            return false;
        

        wno = json.GetString("wno");
        fno = json.GetString("fno");
        clear_cnt = json.GetInt("clear_cnt");
        // Like the area status, this is a plain cast, so an unlisted number gives an enum value
        // with no named member.
        status = (FieldStatus)json.GetInt("status");

        return true;
    }
}
#endregion
