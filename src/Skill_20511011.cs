/*
 * Attack skill that hits five times at combo step 3 and once at every other step.
 */
using UnityEngine;


public class Skill_20511011 : AttackSkill
{
    public Skill_20511011(BattlePlayer player, Skill s) : base(player, s)
    {

    }

    public override int GetRepeat(int combo)
    {
        if (combo == 3) return 5;
        return 1;
    }
}
