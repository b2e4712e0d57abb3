/// <summary>
/// Each time the holder lands a critical, gives the holder option 50003, passing this rune's turn
/// and val.
/// </summary>
public class Rune_31003 : PassiveOption
{
	public Rune_31003()
	{
	}

    public override void OnCritical()
	{
        this.player.OnOption(50003, (int)this.turn, this.val);
    }
}
