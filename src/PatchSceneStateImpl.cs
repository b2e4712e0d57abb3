/*
 * Base for patch scene states, holding the owning PatchScene they read and switch.
 */
using UnityEngine;
using Galrarel;

[Version ("v4" )]
public class PatchSceneStateImpl : FSMBase<PatchSceneState> {
	protected PatchScene scene;
	public PatchSceneStateImpl( PatchScene scene, PatchSceneState s ) : base(s) {
		this.scene = scene;
	}
}
