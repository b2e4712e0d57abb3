/*
 * Attack skill that adds nothing to AttackSkill beyond its constructor.
 */
using UnityEngine;


public class Skill_20411011 : AttackSkill
{
    public Skill_20411011(BattlePlayer player, Skill s) : base(player, s)
    {

    }
}
