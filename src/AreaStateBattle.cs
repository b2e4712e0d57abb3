using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

using Galrarel;

/// <summary>
/// Loads the battle into the area over the hidden field and starts it with the area's members (who
/// keep their hp from one battle to the next) against the cell's monsters (the last cell's are the
/// boss). The battle's exit sets Field again.
/// </summary>
[Version("v4")]
public class AreaStateBattle : AreaStateWork
{
	public AreaStateBattle(AreaScene scene) : base(scene, AreaState.Battle)
	{
	}

	protected override IEnumerator DoWork()
	{
		yield return ReefScreen.FadeOut();
		scene.field.SetActive(false);

		yield return SceneManager.LoadSceneAsync(ReefScene.BATTLE, LoadSceneMode.Additive);

		BattleInfo info = new BattleInfo();
		info.no = scene.field.currentCellNo;
		info.kind = scene.field.IsLast() ? BattleKind.Boss : BattleKind.Normal;
		info.wave = 1;
		info.waveCnt = 1;
		info.sound = AreaScene.area.bgm;
		info.team.Add(new BattleParty(scene.members));
		info.enemy.Add(new BattleParty(scene.battleInfo));

		scene.battle = BattleManager.me;
		scene.battle.area = scene;
		scene.battle.Init(info);
	}
}
