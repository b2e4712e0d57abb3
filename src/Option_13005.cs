/// <summary>
/// A one-shot effect: it flags itself as removed first, so the flag is set on every path. It
/// revives the holder only if the holder is dead and hpMax times val, cut to int, is not 0.
/// </summary>
public class Option_13005 : BattleOption
{
	public Option_13005()
	{
	}

	public override void OnAdd()
	{
		base.OnAdd();
		base.removed = true;
		if (!this.player.isDead)
		{
			return;
		}
		int num = (int)(this.player.stat.hpMax * this.val);
		if (num == 0)
		{
			return;
		}
		this.player.Rebirth(num, false);
	}

	public override string ToString()
	{
		return "살아났다구~";
	}
}
