/// <summary>
/// Passive Option_11009 heal on attack, with OnTurnEnd overridden to do nothing.
/// </summary>
public class Ability_21013 : Option_11009
{
    public Ability_21013()
	{
        this.passive = true;
    }

	public override void OnTurnEnd()
	{
	}
}
