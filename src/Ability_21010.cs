/// <summary>
/// At battle start, heals the holder by hpMax times val, cut to int; for example, 1200 times 0.1
/// gives 120.
/// </summary>
public class Ability_21010 : PassiveOption
{
	public Ability_21010()
	{
	}

	public override void OnStart()
	{
		int num = (int)(this.player.stat.hpMax * this.val);
        this.battle.OnHeal(this.player, num, true);
	}

	public override string ToString()
	{
		return "HP 회복";
	}
}
