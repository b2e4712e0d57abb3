/*
 * Drives the patch panel as a state machine over PatchState. Awake registers six states, sets the
 * state to Enter and then to Check, and FixedUpdate advances the active state with the frame
 * delta. The progress methods copy the Patcher's values into the two fill bars and the counter
 * text, and the Ok and Cancel buttons pick Patch or Error.
 */
using UnityEngine;
using UnityEngine.UI;

using TMPro;

using Galrarel;

#pragma warning disable 0414
[Version ("v4" )]
public class PanelPatch : FSMManager<PatchState> {
	public Patcher patcher;
	public PatchScene scene;
	public GameObject popup;
	public TipManager tip;
	public GameObject progress;
	public Image total;
	public Image file;
	public TextMeshProUGUI info;
	public TextMeshProUGUI text;
	
	protected override void InitializeState() {
		AddState(new PatchStateEnter(this));
		AddState(new PatchStateCheck(this));
		AddState(new PatchStateWarning(this));
		AddState(new PatchStatePatch(this));
		AddState(new PatchStateComplete(this));
		AddState(new PatchStateError(this));

		state = PatchState.Enter;
	}

	void Awake(){
		InitializeState();
		
		state = PatchState.Check;
	}
	void FixedUpdate(){
		UpdateState( Time.deltaTime );
	}
	public void UpdateFileProgress(){
		if(patcher == null){
			return;
		}
		file.fillAmount = patcher.fileProgress;
	}
	public void UpdateTotalProgress(){
		total.fillAmount = patcher.totalProgress;
		// With current 3 and total 10 the counter reads 3/10.
		info.text = string.Format("{0}/{1}", patcher.current, patcher.total);
	}

	public void OnClickOk(){
		state = PatchState.Patch;
	}
	public void OnClickCancel(){
		state = PatchState.Error;
	}
}
#pragma warning restore 0414
