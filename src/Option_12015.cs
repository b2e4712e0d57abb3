/// <summary>
/// On add, raises the holder's _stun counter and plays the Snare animation; on remove, lowers the
/// counter and sets Idle, whatever count is left.
/// </summary>
public class Option_12015 : BattleOption
{
	public Option_12015()
	{
	}

	public override void OnAdd()
	{
		base.OnAdd();
		this.player._stun++;
		this.player.SetAni(AniNo.Snare);
	}

	public override void OnRemove()
	{
		base.OnRemove();
        this.player._stun--;
		this.player.SetAni(AniNo.Idle);
	}

	public override string ToString()
	{
		return "몸이 안 움직여!";
	}
}
