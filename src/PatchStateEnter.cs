/*
 * Initial patch panel state; entry hides the popup, tip, progress bar and status text.
 */
using UnityEngine;

[Version ("v4" )]
public class PatchStateEnter : PatchStateImpl {
	public PatchStateEnter( PanelPatch p ) : base(p, PatchState.Enter){
	}
	public override void OnEnter () {
		base.OnEnter ();

		panel.popup.SetActive( false );
		panel.tip.gameObject.SetActive( false );
		panel.progress.gameObject.SetActive( false );
		panel.text.gameObject.SetActive(false);
	}
}
