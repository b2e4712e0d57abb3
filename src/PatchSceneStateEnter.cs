/*
 * Initial patch scene state; entering it hides the patch panel object until the Patch state shows
 * it.
 */
using UnityEngine;
using Galrarel;
using System;

[Version ("v4" )]
public class PatchSceneStateEnter : PatchSceneStateImpl {
	public PatchSceneStateEnter( PatchScene scene ) : base(scene, PatchSceneState.Enter){
	}
	public override void OnEnter(){
		scene.pPatch.SetActive(false);
	}
}
