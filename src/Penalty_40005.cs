/// <summary>
/// On each of the holder's actions, deals poison-type damage to the holder of hpMax times val, cut
/// to int.
/// </summary>
public class Penalty_40005 : PassiveOption
{
    public Penalty_40005()
    {
    }

    public override void OnAction()
    {
        int num = (int)(this.player.stat.hpMax * this.val);
        this.battle.OnDamage(this.player, num, DamageTextType.poison);
    }

    public override string ToString()
    {
        return "독";
    }
}
