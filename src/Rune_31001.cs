/// <summary>
/// Each time the holder lands a critical, gives the holder option 50001, passing this rune's turn
/// and val.
/// </summary>
public class Rune_31001 : PassiveOption
{
	public Rune_31001()
	{
	}

    public override void OnCritical()
	{
        this.player.OnOption(50001, (int)this.turn, this.val);
    }
}
