/// <summary>
/// On add, lowers the holder's hit modifier by val; on remove, adds val back, which cancels the
/// change as long as val reads the same both times.
/// </summary>
public class Option_12005 : BattleOption
{
	public Option_12005()
	{
	}

	public override void OnAdd()
	{
		base.OnAdd();
		BattleStatChanger changer = player.stat.changer;
		changer.hit = changer.hit - val;
	}

	public override void OnRemove()
	{
		base.OnRemove();
		BattleStatChanger changer = player.stat.changer;
		changer.hit = changer.hit + val;
	}

	public override string ToString()
	{
		return "명중력 하락~";
	}
}
