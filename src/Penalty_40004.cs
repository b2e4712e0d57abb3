/// <summary>
/// On add, raises the holder's _chaos counter by one.
/// </summary>
public class Penalty_40004 : PassiveOption
{
	public Penalty_40004()
	{
	}

	public override void OnAdd()
	{
		base.OnAdd();
        this.player._chaos++;
	}

	public override string ToString()
	{
		return "혼란";
	}
}
