/// <summary>
/// Passive form of Option_11012's wood damage cut, with OnTurnEnd overridden to do nothing.
/// </summary>
public class Ability_21003 : Option_11012
{
    public Ability_21003()
	{
        this.passive = true;
    }

	public override void OnTurnEnd()
	{
	}
}
