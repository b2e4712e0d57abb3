/*
 * Attack skill that hits four times at combo step 3 and once at every other step.
 */
using UnityEngine;


public class Skill_51021011 : AttackSkill
{
    public Skill_51021011(BattlePlayer player, Skill s) : base(player, s)
    {

    }

    public override int GetRepeat(int combo)
    {
        if (combo == 3) return 4;
        return 1;
    }
}
