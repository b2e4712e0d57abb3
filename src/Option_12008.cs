/// <summary>
/// On each of the holder's actions, deals poison-type damage to the holder of hpMax times val, cut
/// to int; for example, 1000 times 0.03 gives 30.
/// </summary>
public class Option_12008 : BattleOption
{
	public Option_12008()
	{
	}

	public override void OnAction()
	{
        int num = (int)(this.player.stat.hpMax * this.val);
        this.battle.OnDamage(this.player, num, DamageTextType.poison);
	}

	public override string ToString()
	{
		return "독이라니~";
	}
}
