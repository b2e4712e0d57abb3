/// <summary>
/// Passive form of Option_11010's fire damage cut, with OnTurnEnd overridden to do nothing.
/// </summary>
public class Ability_21001 : Option_11010
{
    public Ability_21001()
	{
        this.passive = true;
    }

	public override void OnTurnEnd()
	{
	}
}
