/*
 * Attack skill that adds nothing to AttackSkill beyond its constructor.
 */
using UnityEngine;


public class Skill_61211011 : AttackSkill
{
    public Skill_61211011(BattlePlayer player, Skill s) : base(player, s)
    {

    }
}
