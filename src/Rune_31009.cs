/// <summary>
/// Each time the holder avoids an attack, gives the holder option 50003, passing this rune's turn
/// and val.
/// </summary>
public class Rune_31009 : PassiveOption
{
	public Rune_31009()
	{
	}

	public override void OnAvoid()
	{
        this.player.OnOption(50003, (int)this.turn, this.val);
	}
}
