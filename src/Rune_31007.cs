/// <summary>
/// Each time the holder avoids an attack, gives the holder option 50001, passing this rune's turn
/// and val.
/// </summary>
public class Rune_31007 : PassiveOption
{
	public Rune_31007()
	{
	}

	public override void OnAvoid()
	{
        this.player.OnOption(50001, (int)this.turn, this.val);
	}
}
