/// <summary>
/// Each time the holder lands a critical, gives the holder option 50006, passing this rune's turn
/// and val.
/// </summary>
public class Rune_31006 : PassiveOption
{
	public Rune_31006()
	{
	}

    public override void OnCritical()
	{
        this.player.OnOption(50006, (int)this.turn, this.val);
    }
}
