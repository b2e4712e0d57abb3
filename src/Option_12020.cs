/// <summary>
/// Raises the holder's _chaos counter on add and lowers it on remove, so overlapping copies stack
/// as a count.
/// </summary>
public class Option_12020 : BattleOption
{
	public Option_12020()
	{
	}

	public override void OnAdd()
	{
		base.OnAdd();
		this.player._chaos++;
	}

	public override void OnRemove()
	{
		base.OnRemove();
        this.player._chaos--;
	}

	public override string ToString()
	{
		return "혼란에 빠지다.";
	}
}
