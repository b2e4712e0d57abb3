/// <summary>
/// Each time the holder lands a critical, gives the holder option 50002, passing this rune's turn
/// and val.
/// </summary>
public class Rune_31002 : PassiveOption
{
	public Rune_31002()
	{
	}

    public override void OnCritical()
	{
        this.player.OnOption(50002, (int)this.turn, this.val);
    }
}
