/// <summary>
/// Each time the holder avoids an attack, gives the holder option 50005, passing this rune's turn
/// and val.
/// </summary>
public class Rune_31011 : PassiveOption
{
	public Rune_31011()
	{
	}

	public override void OnAvoid()
	{
        this.player.OnOption(50005, (int)this.turn, this.val);
	}
}
