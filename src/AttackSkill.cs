using UnityEngine;

/// <summary>
/// A skill that strikes. Each hit rolls the target's dodge (its eva against the user's hit, plus
/// the target's options, less the skill's accuracy bonus) and the user's critical (cri in
/// hundredths; a critical multiplies by 1.5 plus the crit changer). The damage is the user's atk
/// times the skill's power, raised or lowered by the options of both sides and by the elements,
/// cut by the target's def, halved by a guard, and shared out over the hits of a step. A strike
/// that heals (damage type getbuff) gives atk times power instead, never missing.
/// </summary>
public class AttackSkill : BattleSkill
{
    public AttackSkill(BattlePlayer player, Skill skill) : base(player, skill)
    {
    }

    public AttackSkill(BattlePlayer player, CharacterSkill skill) : base(player, skill)
    {
    }

    protected override SkillAttackInfo MakeAttack(BattlePlayer target, int repeat, bool last)
    {
        if (info.damageType == SkillDamage.getbuff)
        {
            int heal = Mathf.Max(0, (int)(player.stat.atk * skill.power));
            return new SkillAttackInfo(this, player, target, -(heal / repeat), 0, false, last, SkillDamage.getbuff);
        }

        float avoid = (float)target.stat.eva / (player.stat.hit + target.stat.eva)
            + target.battleOption.GetAvoid(this) - (detail == null ? 0f : detail.hit_w);
        if (!target.stun && Random.value < avoid)
        {
            return new SkillAttackInfo(this, player, target, 0, 0, true, last, info.damageType);
        }

        float dmg = GetDamage(target);
        int crit = 0;
        if (Random.value < player.stat.cri / 100f)
        {
            crit = 1;
            dmg *= 1.5f + player.stat.changer.crit;
        }
        return new SkillAttackInfo(this, player, target, Mathf.Max(1, (int)(dmg / repeat)), crit, false, last, info.damageType);
    }

    /// <summary>
    /// The whole damage of one step on the target, before a critical.
    /// </summary>
    public float GetDamage(BattlePlayer target)
    {
        float rate = (1f + player.stat.send_dmg + player.battleOption.GetSendDmg(target, this))
            * (1f + target.stat.recv_dmg + target.battleOption.GetRecvDmg(player, this))
            * (1f + Galrarel.Extension.GetEleAdvantage(ele, target.ele) * ReefDefine.ele_dmg);
        float dmg = player.stat.atk * skill.power * Mathf.Max(0f, rate) * 100f / (100f + target.stat.def);
        if (target.guard)
        {
            dmg *= 0.5f;
        }
        return dmg;
    }
}
