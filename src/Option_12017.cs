/// <summary>
/// Raises the holder's _seal_guard counter on add and lowers it on remove, so overlapping copies
/// stack as a count.
/// </summary>
public class Option_12017 : BattleOption
{
	public Option_12017()
	{
	}

	public override void OnAdd()
	{
		base.OnAdd();
		this.player._seal_guard++;
	}

	public override void OnRemove()
	{
		base.OnRemove();
        this.player._seal_guard--;
	}

	public override string ToString()
	{
		return "방어 불가";
	}
}
