/// <summary>
/// Passive Option_11017 with an empty OnTurnEnd; OnRemove only forwards to the base, which adds val
/// back to agg.
/// </summary>
public class Ability_21008 : Option_11017
{
    public Ability_21008()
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
