/*
 * Ends a sandbox fight by restoring normal time scale, hiding the battle UI, fading out, waiting a
 * second and fading back in. Once that coroutine finishes, OnCheck sends the battle back to INIT
 * to fight again.
 */
using System.Collections;
using UnityEngine;
using Version = Galrarel.Version;

public class TestBattleStateEnd : BattleStateExit {
	private bool isDone;
	private bool isError;
	
	public TestBattleStateEnd(BattleManager battle) : base(battle) {
	}
	
	public override void OnEnter() {
		isDone = false;
		isError = false;
		Galrarel.CoroutineRunner.Start(Init());
	}
	
	public override bool OnCheck(ref BattleState state) {
		if (isDone) {
			state = BattleState.INIT;
			return true;
		}
		
		return false;
	}
	
	public override void OnExit() {
		base.OnExit();
	}
	
	private IEnumerator Init() {
		Time.timeScale = 1;
		battle.OnUI(false);
		
		yield return ReefScreen.FadeOut(1, null);
		yield return new WaitForSeconds(1);
		yield return ReefScreen.FadeIn(1, null);
		
		isDone = true;
	}
}
