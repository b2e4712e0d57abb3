/// <summary>
/// A hero of the party on the field: its model and the area character it plays.
/// </summary>
[Version("v4")]
public class FieldPlayer : Player
{
	public FieldCharacter character;
	public Direction dir;

	public void SetAni(AniNo no)
	{
		if (animator == null) return;
		animator.SetInteger("State", (int)no);
	}
}
