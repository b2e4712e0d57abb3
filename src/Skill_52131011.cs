/*
 * Attack skill that hits twice at combo step 2 and once at every other step.
 */
using UnityEngine;


public class Skill_52131011 : AttackSkill
{
    public Skill_52131011(BattlePlayer player, Skill s) : base(player, s)
    {

    }

    public override int GetRepeat(int combo)
    {
        if (combo == 2) return 2;
        else return 1;
    }
}
