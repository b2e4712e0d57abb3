/*
 * Builds the patch list: entry shows the checking message and starts DoWork, which creates a
 * Patcher on the panel and marks done at end of frame. OnCheck goes to Warning when files are
 * pending, else Complete.
 */
using UnityEngine;
using System.Collections;

using Galrarel;

[Version ("v4" )]
public class PatchStateCheck : PatchStateImpl {

	public PatchStateCheck( PanelPatch p ) : base(p, PatchState.Check){

	}

	public override void OnEnter () {
		base.OnEnter ();

		isDone = false;

		panel.text.gameObject.SetActive(true);
		panel.text.text = GameString.GetString("msg_check_patch");

		CoroutineRunner.Start(panel, DoWork());
	}

	public override bool OnCheck(ref PatchState s){

		// Also waits out life seconds, so with life 1 a check that finishes at 0.2 s still holds
		// until stateTime reaches 1.
		if( isDone == false || stateTime < life){
			return false;
		}

		if(panel.patcher.total > 0){
			s = PatchState.Warning;
		}else{
			s = PatchState.Complete;
		}

		return true;
	}
	public override void OnExit () {
		panel.text.gameObject.SetActive(false);
	}

	IEnumerator DoWork(){
		panel.patcher = new Patcher();
		panel.patcher.BuildPatchList();

		yield return new WaitForEndOfFrame();

		isDone = true;
	}

	bool isDone;
	float life = 1;
}
