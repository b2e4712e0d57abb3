public class Rune_31019 : PassiveOption
{
	public Rune_31019()
	{
	}

	public override void OnDie(BattlePlayer player)
	{
		// The parameter shadows the field: the holder's own death is skipped, and the bare name
		// below is the fighter that died, so the effect is given to the holder through the field.
		if (this.player == player)
		{
			return;
		}
        this.player.OnOption(50001, (int)this.turn, this.val);
    }
}
