/*
 * Attack skill that lands exactly one hit at every combo step.
 */
using UnityEngine;


public class Skill_10511011 : AttackSkill
{
    public Skill_10511011(BattlePlayer player, Skill s) : base(player, s)
    {

    }

    public override int GetRepeat(int combo)
    {
        return 1;
    }
}
