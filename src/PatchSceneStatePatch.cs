/*
 * Patching phase of the scene: entry plays the scene BGM and shows the patch panel, and exit hides
 * it again.
 */
using UnityEngine;

using Galrarel;

[Version ("v4" )]
public class PatchSceneStatePatch : PatchSceneStateImpl {
	public PatchSceneStatePatch( PatchScene scene ) : base(scene, PatchSceneState.Patch){
	}

	public override void OnEnter () {
		SoundControl.PlayBgm (scene.bgm);
		scene.pPatch.SetActive(true);
	}

	public override void OnExit () {
		scene.pPatch.SetActive(false);
	}
}
