/*
 * Attack skill whose projectile name is the caster's model_01 plus _arrow02 at step 3, and plus
 * _arrow01 at every other step.
 */
using UnityEngine;


public class Skill_50211011 : AttackSkill
{
    public Skill_50211011(BattlePlayer player, Skill s) : base(player, s)
    {

    }

    public override string GetThrowobject(int combo)
    {
        if (combo == 3) return string.Format("{0}_arrow{1}", player.data.model_01, "02");
        else return string.Format("{0}_arrow{1}", player.data.model_01, "01");
    }
}
