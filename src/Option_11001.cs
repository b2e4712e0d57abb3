/// <summary>
/// On add, raises the holder's maxHp modifier by val; on remove, takes the same val back off, so
/// the modifier returns to its earlier value only if val is unchanged between the two calls.
/// </summary>
public class Option_11001 : BattleOption
{
	public Option_11001()
	{
	}

	public override void OnAdd()
	{
		base.OnAdd();
		BattleStatChanger changer = player.stat.changer;
		changer.maxHp = changer.maxHp + val;
	}

	public override void OnRemove()
	{
		base.OnRemove();
		BattleStatChanger changer = player.stat.changer;
		changer.maxHp = changer.maxHp - val;
	}

	public override string ToString()
	{
		return "체력 상승!";
	}
}
