/*
 * Patch finished; entry advances the patch scene to its notification state.
 */
using UnityEngine;

[Version ("v4" )]
public class PatchStateComplete : PatchStateImpl {
	public PatchStateComplete( PanelPatch p ) : base(p, PatchState.Complete){
	}
	public override void OnEnter () {
		base.OnEnter ();
		
		panel.scene.state = PatchSceneState.Noti;
	}
}
