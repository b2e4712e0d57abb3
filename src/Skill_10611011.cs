/*
 * Attack skill that hits twice at step 2 and once otherwise. It launches a differently named
 * projectile for steps 1 and 2, and step 3 and later share the third.
 */
using UnityEngine;


public class Skill_10611011 : AttackSkill
{
    public Skill_10611011(BattlePlayer player, Skill s) : base(player, s)
    {

    }

    public override int GetRepeat(int combo)
    {
        if (combo == 2) return 2;
        else return 1;
    }

    public override string GetThrowobject(int combo)
    {
        if (combo == 1) return "erzsebet_ball01";
        else if (combo == 2) return "erzsebet_ball02";
        else return "erzsebet_ball03";
    }
}
