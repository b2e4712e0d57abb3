/// <summary>
/// Each time the holder lands a critical, gives the holder option 50004, passing this rune's turn
/// and val.
/// </summary>
public class Rune_31004 : PassiveOption
{
	public Rune_31004()
	{
	}

    public override void OnCritical()
	{
        this.player.OnOption(50004, (int)this.turn, this.val);
    }
}
