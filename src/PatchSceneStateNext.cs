/*
 * Final success state; entering it asks the scene to load the init scene.
 */
using UnityEngine;
using Galrarel;

[Version ("v4" )]
public class PatchSceneStateNext : PatchSceneStateImpl {
	public PatchSceneStateNext( PatchScene scene ) : base(scene, PatchSceneState.Next){
	}
	public override void OnEnter () {
		scene.OnNextScene();
	}
}
