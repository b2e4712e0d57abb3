/// <summary>
/// When one hit deals at least half the holder's hpMax, it applies option 50004 with this rune's
/// turn and val; for example, hpMax 800 needs a hit of 400.
/// </summary>
public class Rune_31016 : PassiveOption
{
	public Rune_31016()
	{
	}

	public override void OnAttacked(BattlePlayer from, int dmg)
	{
		if (dmg < this.player.stat.hpMax * 0.5f)
		{
			return;
		}
        this.player.OnOption(50004, (int)this.turn, this.val);
    }
}
