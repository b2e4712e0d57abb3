/*
 * Attack skill that hits three times at step 3 and once otherwise, and moves its hit effect id by
 * ten per combo step.
 */
using UnityEngine;


public class Skill_10911011 : AttackSkill
{
    public Skill_10911011(BattlePlayer player, Skill s) : base(player, s)
    {

    }

    public override int GetRepeat(int combo)
    {
        if (combo == 3) return 3;
        return 1;
    }

    public override int damaged_effect
    {
        get
        {
            // For example, combo 2 gives 109110521.
            return 109110501 + combo * 10;
        }
    }
}
