/// <summary>
/// Passive form of Option_11011's water damage cut, with OnTurnEnd overridden to do nothing.
/// </summary>
public class Ability_21002 : Option_11011
{
    public Ability_21002()
	{
        this.passive = true;
    }

	public override void OnTurnEnd()
	{
	}
}
