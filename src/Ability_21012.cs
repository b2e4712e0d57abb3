/// <summary>
/// On add, raises the holder's hit modifier by val; ToString gives a fixed label.
/// </summary>
public class Ability_21012 : PassiveOption
{
	public Ability_21012()
	{
	}

	public override void OnAdd()
	{
		BattleStatChanger changer = player.stat.changer;
		changer.hit = changer.hit + val;
	}

	public override string ToString()
	{
		return "명중력 증가";
	}
}
