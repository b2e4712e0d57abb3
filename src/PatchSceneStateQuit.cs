/*
 * Terminal patch scene state that runs the base entry and then calls Reef.Quit.
 */
using UnityEngine;

[Version ("v4" )]
public class PatchSceneStateQuit : PatchSceneStateImpl {
	public PatchSceneStateQuit( PatchScene scene ) : base(scene, PatchSceneState.Quit){
	}
	public override void OnEnter () {
		base.OnEnter ();
		
		Reef.Quit();
	}
}
