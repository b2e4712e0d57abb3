/*
 * Attack skill whose projectile is the caster's model_01 plus _lightball01 below step 3, and plus
 * _lightball02 from step 3 on.
 */
using UnityEngine;


public class Skill_51111011 : AttackSkill
{
    public Skill_51111011(BattlePlayer player, Skill s) : base(player, s)
    {

    }

    public override string GetThrowobject(int combo)
    {
        if (combo < 3) return player.data.model_01 + "_lightball01";
        return player.data.model_01 + "_lightball02";
    }
}
