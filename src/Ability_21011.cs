/// <summary>
/// Passive Option_11008 damage reflection, with OnTurnEnd overridden to do nothing.
/// </summary>
public class Ability_21011 : Option_11008
{
    public Ability_21011()
	{
        this.passive = true;
    }

	public override void OnTurnEnd()
	{
	}
}
