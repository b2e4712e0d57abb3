/// <summary>
/// Each time the holder avoids an attack, gives the holder option 50006, passing this rune's turn
/// and val.
/// </summary>
public class Rune_31012 : PassiveOption
{
	public Rune_31012()
	{
	}

	public override void OnAvoid()
	{
        this.player.OnOption(50006, (int)this.turn, this.val);
	}
}
