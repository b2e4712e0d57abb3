/*
 * Attack skill built from a CharacterSkill instead of a Skill, otherwise plain AttackSkill.
 */
using UnityEngine;


public class Skill_10811031 : AttackSkill
{
    public Skill_10811031(BattlePlayer player, CharacterSkill s) : base(player, s)
    {

    }
}
