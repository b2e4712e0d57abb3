/// <summary>
/// Raises the holder's _super counter on add and lowers it on remove, so overlapping copies stack
/// as a count.
/// </summary>
public class Option_11019 : BattleOption
{
	public Option_11019()
	{
	}

	public override void OnAdd()
	{
		base.OnAdd();
		this.player._super++;
	}

	public override void OnRemove()
	{
		base.OnRemove();
        this.player._super--;
	}

	public override string ToString()
	{
		return "내가 보여?";
	}
}
