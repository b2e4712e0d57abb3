/*
 * Base for patch panel states, giving each one access to the owning PanelPatch.
 */
using UnityEngine;
using Galrarel;

[Version ("v4" )]
public class PatchStateImpl : FSMBase<PatchState> {
	protected PanelPatch panel;
	public PatchStateImpl( PanelPatch p, PatchState s ) : base(s) {
		panel = p;
	}
}
