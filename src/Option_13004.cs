/// <summary>
/// A one-shot effect: when added, it heals the holder by hpMax times val, cut to int, and then
/// flags itself as removed.
/// </summary>
public class Option_13004 : BattleOption
{
	public Option_13004()
	{
	}

	public override void OnAdd()
	{
		base.OnAdd();
		int num = (int)(this.player.stat.hpMax * this.val);
        this.battle.OnHeal(this.player, num, true);
        base.removed = true;
	}

	public override string ToString()
	{
		return "아싸싸~";
	}
}
