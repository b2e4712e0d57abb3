/// <summary>
/// Raises the holder's _curse counter on add and lowers it on remove, so overlapping copies stack
/// as a count.
/// </summary>
public class Option_12021 : BattleOption
{
	public Option_12021()
	{
	}

	public override void OnAdd()
	{
		base.OnAdd();
		this.player._curse++;
	}

	public override void OnRemove()
	{
		base.OnRemove();
        this.player._curse--;
	}

	public override string ToString()
	{
		return "이런 저주받을~";
	}
}
