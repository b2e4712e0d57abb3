/// <summary>
/// A one-shot effect: when added, it heals the holder by val cast to int and then flags itself as
/// removed.
/// </summary>
public class Option_13003 : BattleOption
{
	public Option_13003()
	{
	}

	public override void OnAdd()
	{
		base.OnAdd();
		int num = (int)this.val;
        this.battle.OnHeal(this.player, num, true);
        base.removed = true;
	}

	public override string ToString()
	{
		return "아싸~";
	}
}
