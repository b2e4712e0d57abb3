/// <summary>
/// Each time the holder avoids an attack, gives the holder option 50004, passing this rune's turn
/// and val.
/// </summary>
public class Rune_31010 : PassiveOption
{
	public Rune_31010()
	{
	}

	public override void OnAvoid()
	{
        this.player.OnOption(50004, (int)this.turn, this.val);
	}
}
