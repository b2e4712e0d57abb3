/*
 * Maps one character record of a server reply onto plain fields: number, rank, enhancement, level
 * and experience, five skill levels, three rune numbers and ep_reward.
 */
using System.Collections.Generic;
using Galrarel;
using Galrarel.Network;
using Galrarel.XML;

// 캐릭터 정보
[Version("v4")]
public class CharacterResponse
{
    public string char_no = string.Empty;
	public RankType rank = RankType.C;
    public int enhance_lv = 0;
    public int lv = 1;
    public int exp = 0;
    public int a_exp = 0;
    public int skill_lv_0 = 0;
    public int skill_lv_1 = 0;
    public int skill_lv_2 = 0;
    public int skill_lv_3 = 0;
    public int skill_lv_4 = 0;
    public int rune_num_0 = 0;
    public int rune_num_1 = 0;
    public int rune_num_2 = 0;
    public int ep_reward = 0;
    public CharacterStatus status = CharacterStatus.None; // 보유 상태 강화(-1) or 신규(0) or 보유(1)

    /// <summary>
    /// Returns false and keeps every default when the dictionary is null. rank is a direct int cast
    /// to RankType, so an unlisted number yields an enum value with no named member. status is not
    /// assigned here and keeps its earlier value.
    /// </summary>
    public bool FromJson(Dictionary<string, object> json)
    {
        if (json == null)
            return false;

        char_no = json.GetString("char_no");
        enhance_lv = json.GetInt("enhance_lv");
        rank = (RankType)json.GetInt("rank");
        lv = json.GetInt("lv");
        exp = json.GetInt("exp");

        // a_exp is assigned only when a "_add_exp" or "add_exp" key exists. Otherwise it stays at its earlier
        // value.
        if(json.ContainsKey("_add_exp"))
        {
            // The underscored key is checked first, so when both keys are present "_add_exp" wins.
            a_exp = json.GetInt("_add_exp");
        }
        else if(json.ContainsKey("add_exp"))
        {
            a_exp = json.GetInt("add_exp");
        }
        
        skill_lv_0 = json.GetInt("skill_lv_0");
        skill_lv_1 = json.GetInt("skill_lv_1");
        skill_lv_2 = json.GetInt("skill_lv_2");
        skill_lv_3 = json.GetInt("skill_lv_3");
        skill_lv_4 = json.GetInt("skill_lv_4");
        rune_num_0 = json.GetInt("rune_num_0");
        rune_num_1 = json.GetInt("rune_num_1");
        rune_num_2 = json.GetInt("rune_num_2");
        ep_reward = json.GetInt("ep_reward");

        return true;
    }
}
