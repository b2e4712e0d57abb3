using UnityEngine;


public class Skill_10311031 : AttackSkill
{   
    bool flag = false;

    public Skill_10311031(BattlePlayer player, Skill s) : base(player, s)
    {
        
    }

    public override void StartSpecialSkill()
    {
        flag = false;
        player.team.enemy.Hide();
    }

    public override void OnSpecialSkill(float time)
    {
        // flag limits Show to one call after 2.2 seconds; StartSpecialSkill resets it each use.
        if (!flag && time >= 2.2f)
        {
            flag = true;
            player.team.enemy.Show();
        }
    }

    // A special that ends before 2.2 seconds would leave the enemies hidden and the fight stalled:
    // its end shows them, as Skill_11011031's does.
    public override void EndSpecialSkill()
    {
        if (!flag)
            OnSpecialSkill(2.2f);
    }
}
