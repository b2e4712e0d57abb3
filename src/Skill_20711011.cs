/*
 * Attack skill that counts as a thrown attack for combo steps up to four, and not beyond.
 */
using UnityEngine;


public class Skill_20711011 : AttackSkill
{
    public Skill_20711011(BattlePlayer player, Skill s) : base(player, s)
    {

    }

    public override bool isThrowAttack
    {
        get
        {
            return combo <= 4;
        }
    }
}
