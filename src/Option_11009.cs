/// <summary>
/// When the holder attacks, heals the holder by dmg times val, cut to int; for example, 400 times
/// 0.2 gives 80.
/// </summary>
public class Option_11009 : BattleOption
{
	public Option_11009()
	{
	}

	public override void OnAttack(BattlePlayer target, int dmg)
	{
		int value = (int)(dmg * this.val);
		this.battle.OnHeal(this.player, value, true);
	}

	public override string ToString()
	{
		return "흡혈";
	}
}
