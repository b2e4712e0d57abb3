/*
 * Holds the user values the server returns with its replies: level, experience, ap, gold, the two
 * titan values, and quest, login-stamp and special counters. All of them are filled from one
 * dictionary by fixed keys.
 */
using System.Collections.Generic;
using Galrarel;
using Galrarel.Network;
using Galrarel.XML;

// 서버에서 기본적으로 내려주는 reward 정보
public class BaseResponse
{
    public int level = 0;
    public int exp = 0;
    public int ap = 0;
    public int lastApUpdated = 0;
    public int gold = 0;
    public int eTp = 0;
    public int rTp = 0;
    public int start_step = 0;
    public int epic_quest_no = 0;    // 시작(0) or 완료(-1)
    public int relay_quest_no = 0;   // 시작(0) or 완료(-1)
    public int del_gold = 0;         // 캐릭터 소실로 인한 gold 감소
    public int loginstamp_dtm = 0;
    public int loginstamp_day = 0;
    public int special_reset_dtm = 0;
    public int special_reset_cnt = 0;
    public int special_create_dtm = 0;
    public int beginner_quest_no = 0;

    /// <summary>
    /// Each field is read by its server key, which can differ from the field name. eTp comes from
    /// "titan_evet", rTp from "titan_real", epic_quest_no from "queset_q_no" and lastApUpdated from
    /// "ap_dtm". info is used without a null check.
    /// </summary>
    public void FromJson(Dictionary<string, object> info)
    {
        // user
        level = info.GetInt("lv");
        exp = info.GetInt("exp");
        ap = info.GetInt("ap");
        lastApUpdated = info.GetInt("ap_dtm");
        gold = info.GetInt("gold");
        eTp = info.GetInt("titan_evet");
        rTp = info.GetInt("titan_real");
        start_step = info.GetInt("start_step");
        epic_quest_no = info.GetInt("queset_q_no");
        relay_quest_no = info.GetInt("relay_q_no");
        // del_gold is assigned only when a "_del_gold" or "del_gold" key exists. Otherwise it keeps its earlier
        // value.
        if (info.ContainsKey("_del_gold"))
        {
            // The underscored key is checked first, so when both keys are present "_del_gold"
            // wins.
            del_gold = info.GetInt("_del_gold");
        }
        else if (info.ContainsKey("del_gold"))
        {
            del_gold = info.GetInt("del_gold");
        }
        loginstamp_dtm = info.GetInt("loginstamp_dtm");
        loginstamp_day = info.GetInt("loginstamp_day");
        special_reset_dtm = info.GetInt("special_reset_dtm");
        special_reset_cnt = info.GetInt("special_reset_cnt");
        special_create_dtm = info.GetInt("special_create_dtm");
        beginner_quest_no = info.GetInt("beginner_quest_no");
    }
}
