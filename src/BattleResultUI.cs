using UnityEngine;

/// <summary>
/// The result screen at a battle's end: the win or the lose panel, after the battle's result; a tap leaves.
/// </summary>
[Version("v4")]
public class BattleResultUI : MonoBehaviour, IBattleResultUI
{
	public GameObject win;
	public GameObject lose;

	public void SetResult()
	{
		gameObject.SetActive(true);
		bool isWin = BattleManager.me != null && BattleManager.me.info.result == BattleResultType.Win;
		win.SetActive(isWin);
		lose.SetActive(!isWin);
	}

	/// <summary>
	/// A tap on the result leaves the battle, as the giveup button does (the result states wait for it).
	/// </summary>
	public void OnClickOk()
	{
		if (BattleManager.me != null) BattleManager.me.state = BattleState.EXIT;
	}
}
