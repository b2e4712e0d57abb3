/*
 * Attack skill that hits three times at combo step 3 and once at every other step.
 */
using UnityEngine;


public class Skill_51621011 : AttackSkill
{
    public Skill_51621011(BattlePlayer player, Skill s) : base(player, s)
    {

    }

    public override int GetRepeat(int combo)
    {
        if (combo == 3) return 3;
        return 1;
    }
}
