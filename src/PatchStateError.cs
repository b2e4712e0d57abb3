/*
 * Patch panel error state; entry sends the patch scene to its Quit state.
 */
using UnityEngine;

[Version ("v4" )]
public class PatchStateError : PatchStateImpl {
	public PatchStateError( PanelPatch p ) : base(p, PatchState.Error){
	}
	public override void OnEnter () {
		base.OnEnter ();
		
		panel.scene.state = PatchSceneState.Quit;
	}
}
