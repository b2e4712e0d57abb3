/*
 * Asks before downloading: entry shows the confirm popup and the progress bar filled with current
 * values, and the panel's Ok and Cancel buttons then pick Patch or Error.
 */
using UnityEngine;

[Version ("v4" )]
public class PatchStateWarning : PatchStateImpl {
	public PatchStateWarning( PanelPatch p ) : base(p, PatchState.Warning){
	}

	public override void OnEnter () {
		base.OnEnter ();

		panel.popup.SetActive( true );
		panel.progress.SetActive( true );
		panel.UpdateFileProgress();
		panel.UpdateTotalProgress();
	}

	public override void OnExit () {
		panel.popup.SetActive( false );
	}
}
