/// <summary>
/// On add, computes a barrier of hpMax times val, keeps it in a field and adds it to the holder's
/// barrier; remove subtracts that stored amount, so a later change to hpMax does not skew the
/// subtraction; for example, 1000 times 0.2 gives 200. Any hit that leaves the barrier at 0 or
/// below marks the option removed.
/// </summary>
public class Option_11018 : BattleOption
{
	private int barrier;

	public Option_11018()
	{
	}

	public override void OnAdd()
	{
		base.OnAdd();
		this.barrier = (int)(this.player.stat.hpMax * this.val);
		this.player.stat.barrier += this.barrier;
	}

	public override void OnRemove()
	{
		base.OnRemove();
		this.player.stat.barrier -= this.barrier;
	}

	public override void OnAttacked(BattlePlayer from, int dmg)
	{
		if (this.player.stat.barrier <= 0)
		{
			base.removed = true;
		}
	}

	public override string ToString()
	{
		return "방어막";
	}
}
