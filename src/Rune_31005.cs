/// <summary>
/// Each time the holder lands a critical, gives the holder option 50005, passing this rune's turn
/// and val.
/// </summary>
public class Rune_31005 : PassiveOption
{
	public Rune_31005()
	{
	}

    public override void OnCritical()
	{
        this.player.OnOption(50005, (int)this.turn, this.val);
    }
}
