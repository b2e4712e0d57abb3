/// <summary>
/// Each time the holder avoids an attack, gives the holder option 50002, passing this rune's turn
/// and val.
/// </summary>
public class Rune_31008 : PassiveOption
{
	public Rune_31008()
	{
	}

	public override void OnAvoid()
	{
        this.player.OnOption(50002, (int)this.turn, this.val);
	}
}
