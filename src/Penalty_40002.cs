/// <summary>
/// On add, lowers the holder's maxHp modifier by val, then calls ChangeMaxHp once the lowered value
/// is already in place.
/// </summary>
public class Penalty_40002 : PassiveOption
{
	public Penalty_40002()
	{
	}

	public override void OnAdd()
	{
		base.OnAdd();
		BattleStatChanger changer = player.stat.changer;
		changer.maxHp = changer.maxHp - val;
        this.player.ChangeMaxHp();
	}

	public override string ToString()
	{
		return "체력 하락";
	}
}
