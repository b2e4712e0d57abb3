/*
 * Confirms a sell-all action. ShowPopup stores the given callback, and OK invokes it and then
 * closes the popup. Close and escape destroy the popup without calling it.
 */
using UnityEngine;

public class PopupWarningSellAll : SystemPopup {
	public System.Action cbOk;

	public static PopupWarningSellAll ShowPopup(System.Action onOk) {
		var popup = SystemPopup.Show<PopupWarningSellAll>("popup warning sell all");
		popup.Init(onOk);
		return popup;
	}

	void Init(System.Action onOk) {
		this.cbOk = onOk;
	}

	public void OnClickOkay() {
		cbOk();
		OnClickClose();
	}

	public void OnClickClose() {
		Destroy(gameObject);
	}

	public override bool OnEscape() {
		OnClickClose();
		return true;
	}
}
