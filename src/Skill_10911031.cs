/*
 * Attack skill with one hit per step whose OnSkill goes straight to OnAttack with the current
 * combo step.
 */
using UnityEngine;


public class Skill_10911031 : AttackSkill
{
    public Skill_10911031(BattlePlayer player, Skill s) : base(player, s)
    {

    }

    public override int GetRepeat(int combo)
    {
        return 1;
    }

    public override void OnSkill(int repeatIndex = 0)
    {
        OnAttack(repeatIndex, combo);
    }
}
