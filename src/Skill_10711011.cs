/*
 * Attack skill that hits twice at combo step 3 and once at every other step.
 */
using UnityEngine;


public class Skill_10711011 : AttackSkill
{
    public Skill_10711011(BattlePlayer player, Skill s) : base(player, s)
    {

    }

    public override int GetRepeat(int combo)
    {
        if (combo == 3) return 2;
        else return 1;
    }
}
