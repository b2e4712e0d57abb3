public class Rune_31019 : PassiveOption
{
	public Rune_31019()
	{
	}

	public override void OnDie(BattlePlayer player)
	{
		// The parameter shadows the field: the holder's own death is skipped, and the bare name
		// below is the fighter that died.
		if (this.player == player)
		{
			return;
		}
        player.OnOption(50001, (int)this.turn, this.val);
    }
}
