/*
 * Attack skill that launches a differently named projectile at steps 1 and 2, with step 3 and
 * later sharing the third name.
 */
using UnityEngine;


public class Skill_52611011 : AttackSkill
{
    public Skill_52611011(BattlePlayer player, Skill s) : base(player, s)
    {

    }

    public override string GetThrowobject(int combo)
    {
        if (combo == 1) return "harupang_ball01";
        else if (combo == 2) return "harupang_ball02";
        else return "harupang_ball03";
    }
}
