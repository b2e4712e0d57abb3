/// <summary>
/// On add, lowers the holder's atk modifier by val; on remove, adds val back, which cancels the
/// change as long as val reads the same both times.
/// </summary>
public class Penalty_40001 : PassiveOption
{
	public Penalty_40001()
	{
	}

	public override void OnAdd()
	{
		base.OnAdd();
		BattleStatChanger changer = player.stat.changer;
		changer.atk = changer.atk - val;
	}

	public override void OnRemove()
	{
		base.OnRemove();
		BattleStatChanger changer = player.stat.changer;
		changer.atk = changer.atk + val;
	}

	public override string ToString()
	{
		return "공격력 다운";
	}
}
