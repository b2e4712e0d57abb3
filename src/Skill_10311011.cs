/*
 * Attack skill whose hit count grows by step: one at step 1, two at step 2, and four at any later
 * step.
 */
using UnityEngine;


public class Skill_10311011 : AttackSkill
{
    public Skill_10311011(BattlePlayer player, Skill s) : base(player, s)
    {

    }

    public override int GetRepeat(int combo)
    {
        if (combo == 1) return 1;
        else if (combo == 2) return 2;
        else return 4;
    }
}
