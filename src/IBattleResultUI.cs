/// <summary>
/// The result screen a battle shows at its end.
/// </summary>
[Version("v4")]
public interface IBattleResultUI
{
	void SetResult();
}
