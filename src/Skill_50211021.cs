/*
 * Attack skill that adds nothing to AttackSkill beyond its constructor.
 */
using UnityEngine;



public class Skill_50211021 : AttackSkill
{
    public Skill_50211021(BattlePlayer player, Skill s) : base(player, s)
    {
        
    }

}
