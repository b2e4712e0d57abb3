/// <summary>
/// Raises the holder's _seal_item counter on add and lowers it on remove, so overlapping copies
/// stack as a count.
/// </summary>
public class Option_12018 : BattleOption
{
	public Option_12018()
	{
	}

	public override void OnAdd()
	{
		base.OnAdd();
		this.player._seal_item++;
	}

	public override void OnRemove()
	{
		base.OnRemove();
        this.player._seal_item--;
	}

	public override string ToString()
	{
		return "아이템이 어딨지?";
	}
}
