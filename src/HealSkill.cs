/*
 * Builds the hit table for a healing skill. The heal is the caster's atk times skill.power,
 * clamped at zero. Each step splits it evenly across that step's repeats, and each hit passes its
 * share as a negative damage value typed getbuff. The table has one array per target, indexed 1 to
 * combo, with slot 0 null.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;


[Version("v4")]
public class HealSkill : BattleSkill
{
    public HealSkill(BattlePlayer player, Skill skill) : base(player, skill)
    {
    }

    public override List<List<SkillAttackInfo>[]> GetSkillAttackInfo()
    {
        var ret = new List<List<SkillAttackInfo>[]>();
        for (int t = 0; t < targets.Count; t++)
        {
            int factor = (int)(player.stat.atk * (1f + player.battleOption.GetAtk(this)));
            int baseDmg = player.stat.atk;
            int heal = (int)(baseDmg * skill.power);
            // A zero or negative product becomes 0, so a hit never carries a positive damage
            // value.
            if (heal <= 0) heal = 0;

            ret.Add(new List<SkillAttackInfo>[info.combo + 1]);

            for (int c = 1; c <= info.combo; c++)
            {
                var d = ret[t][c] = new List<SkillAttackInfo>();
                int repeat = this.GetRepeat(c);
                for (int i = 0; i < repeat; i++)
                {
                    // Integer division drops the remainder. For example, a heal of 100 with repeat
                    // 3 gives 33 per hit, or 99 per step. Every step repeats the full split, so
                    // the total across all steps is about combo times the heal.
                    int dmg = heal / repeat;
                    var damageType = SkillDamage.getbuff;
                    bool last = c == info.combo && i == repeat - 1;
                    var attack = new SkillAttackInfo(
                        this
                        , player
                        , targets[t]
                        , -dmg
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

    /// <summary>
    /// Returns the same atk times power heal, clamped at 0, that GetSkillAttackInfo computes
    /// inline. The target argument is not read.
    /// </summary>
    int CalcHeal(BattlePlayer target)
    {
        int baseDmg = player.stat.atk;
        int heal = (int)(baseDmg * skill.power);
        if (heal <= 0) heal = 0;

        return heal;
    }
}
