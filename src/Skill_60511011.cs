/*
 * Attack skill that hits once at step 1 and twice at every later step.
 */
using UnityEngine;


public class Skill_60511011 : AttackSkill
{
    public Skill_60511011(BattlePlayer player, Skill s) : base(player, s)
    {

    }

    public override int GetRepeat(int combo)
    {
        if (combo > 1) return 2;
        else return 1;
    }
}
