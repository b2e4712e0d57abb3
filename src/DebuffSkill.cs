/*
 * Builds the hit table for a skill that deals no damage. Each target gets an array indexed by
 * combo step, with slot 0 left null. Each step holds GetRepeat(c) hits of zero damage typed
 * attacked, and only the final hit of the final step is flagged last.
 */
using System.Collections.Generic;
using UnityEngine;


[Version("v4")]
public class DebuffSkill : BattleSkill
{
    public DebuffSkill(BattlePlayer player, Skill skill) : base(player, skill)
    {
    }

    public override List<List<SkillAttackInfo>[]> GetSkillAttackInfo()
    {
        var ret = new List<List<SkillAttackInfo>[]>();
        for (int t = 0; t < targets.Count; t++)
        {
            var target = targets[t];

            // The array is sized combo + 1 so that steps can be indexed from 1. For example, combo
            // 3 gives slots 0 to 3, and slot 0 stays null.
            ret.Add(new List<SkillAttackInfo>[info.combo + 1]);

            for (int c = 1; c <= info.combo; c++)
            {
                var d = ret[t][c] = new List<SkillAttackInfo>();
                int repeat = this.GetRepeat(c);
                for (int i = 0; i < repeat; i++)
                {
                    var damageType = SkillDamage.attacked;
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
