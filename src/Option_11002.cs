/// <summary>
/// On add, raises the holder's atk modifier by val; on remove, subtracts val again, so add and
/// remove cancel out as long as val reads the same both times.
/// </summary>
public class Option_11002 : BattleOption
{
	public Option_11002()
	{
	}

	public override void OnAdd()
	{
		base.OnAdd();
		BattleStatChanger changer = player.stat.changer;
		changer.atk = changer.atk + val;
	}

	public override void OnRemove()
	{
		base.OnRemove();
		BattleStatChanger changer = player.stat.changer;
		changer.atk = changer.atk - val;
	}

	public override string ToString()
	{
		return "공격력 상승";
	}
}
