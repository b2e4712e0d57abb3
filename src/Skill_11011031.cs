/*
 * Attack skill that hides the enemy team when its special starts and shows it again when the
 * special ends.
 */
using UnityEngine;


public class Skill_11011031 : AttackSkill
{
    public Skill_11011031(BattlePlayer player, Skill s) : base(player, s)
    {

    }

    public override void StartSpecialSkill()
    {
        player.team.enemy.Hide();
    }

    public override void EndSpecialSkill()
    {
        player.team.enemy.Show();
    }
}
