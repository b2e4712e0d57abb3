/// <summary>
/// Raises the holder's _seal_skill counter on add and lowers it on remove, so overlapping copies
/// stack as a count.
/// </summary>
public class Option_12016 : BattleOption
{
	public Option_12016()
	{
	}

	public override void OnAdd()
	{
		base.OnAdd();
		this.player._seal_skill++;
	}

	public override void OnRemove()
	{
		base.OnRemove();
        this.player._seal_skill--;
	}

	public override string ToString()
	{
		return "스킬을 쓸 수가 없다.";
	}
}
