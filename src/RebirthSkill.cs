/*
 * Builds a table of zero-damage getbuff hits, one array per target indexed 1 to combo, with slot 0
 * null. Unlike DebuffSkill and HealSkill, every step uses info.repeat hits instead of
 * GetRepeat(c), so overriding GetRepeat does not change this table.
 */
using System.Collections.Generic;
using UnityEngine;


[Version("v4")]
public class RebirthSkill : BattleSkill
{
    public RebirthSkill(BattlePlayer player, Skill skill) : base(player, skill)
    {
    }

    public override List<List<SkillAttackInfo>[]> GetSkillAttackInfo()
    {
        var ret = new List<List<SkillAttackInfo>[]>();
        for (int t = 0; t < targets.Count; t++)
        {
            var target = targets[t];

            ret.Add(new List<SkillAttackInfo>[info.combo + 1]);

            for (int c = 1; c <= info.combo; c++)
            {
                var d = ret[t][c] = new List<SkillAttackInfo>();
                int repeat = info.repeat;
                for (int i = 0; i < repeat; i++)
                {
                    var damageType = SkillDamage.getbuff;
                    // Only the final repeat of the final step is flagged last. For example, combo
                    // 2 with repeat 3 flags only hit [2][2].
                    bool last = c == info.combo && i == repeat - 1;

                    var attack = new SkillAttackInfo(
                        this
                        , player
                        , target
                        , 0
                        , 0
                        , false
                        , last
                        , damageType);

                    d.Add(attack);
                }
            }
        }
        return ret;
    }
}
