/*
 * Attack skill built from a CharacterSkill instead of a Skill, otherwise plain AttackSkill.
 */
using UnityEngine;


public class Skill_50211031 : AttackSkill
{
    public Skill_50211031(BattlePlayer player, CharacterSkill s) : base(player, s)
    {

    }
}
