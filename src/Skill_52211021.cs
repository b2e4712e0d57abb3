/*
 * Attack skill built from a CharacterSkill instead of a Skill, otherwise plain AttackSkill.
 */
using UnityEngine;



public class Skill_52211021 : AttackSkill
{
    public Skill_52211021(BattlePlayer player, CharacterSkill s) : base(player, s)
    {
        
    }
}
