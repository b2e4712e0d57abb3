/// <summary>
/// Passive Option_11016 with an empty OnTurnEnd; OnRemove only forwards to the base, which takes
/// val back off agg.
/// </summary>
public class Ability_21007 : Option_11016
{
    public Ability_21007()
	{
        this.passive = true;
    }

	public override void OnTurnEnd()
	{
	}

    public override void OnRemove()
    {
        base.OnRemove();
    }
}
