/*
 * Downloads the pending files: entry shows the tip and runs the Patcher's DoPatch on the panel,
 * OnUpdate refreshes both progress bars every tick, and OnCheck waits for isDone before branching.
 */
using UnityEngine;
using System.Collections;

using Galrarel;

[Version ("v4" )]
public class PatchStatePatch : PatchStateImpl {
	public PatchStatePatch( PanelPatch p ) : base(p, PatchState.Patch){
	}

	public override void OnEnter () {
		base.OnEnter ();

		panel.tip.gameObject.SetActive( true );

		isDone = false;
		CoroutineRunner.Start(panel, DoWork());
	}
	
	public override void OnUpdate( float delta ){
		base.OnUpdate( delta );
		panel.UpdateFileProgress();
		panel.UpdateTotalProgress();
	}

	public override bool OnCheck(ref PatchState s){

		if(isDone == false){
			return false;
		}

		s = panel.patcher.isError ? PatchState.Error : PatchState.Complete;

		return true;
	}

	/// <summary>
	/// Exit hides both the tip and the progress bar, which the Warning state turned on.
	/// </summary>
	public override void OnExit () {
		panel.tip.gameObject.SetActive( false );

		panel.progress.gameObject.SetActive( false );
	}

	/// <summary>
	/// Both outcomes set isDone; OnCheck then goes to Error for a failed download, else Complete.
	/// </summary>
	IEnumerator DoWork(){
		yield return panel.patcher.DoPatch();

		if(panel.patcher.isError ){
			isDone = true;
			yield break;
		}

		isDone = true;
	}

	bool isDone;
}
