/*
 * Shows a warning whose OK runs onOk and then closes the popup. Escape is reported as handled but
 * leaves the popup open.
 */
using UnityEngine;

public class PopupWarningNoBoxslot : SystemPopup {
	public System.Action onOk;

	public static PopupWarningNoBoxslot ShowPopup() {
		var popup = SystemPopup.Show<PopupWarningNoBoxslot>("popup warning no boxslot");
		return popup;
	}
	
	public void OnClickOk() {
		if(onOk != null) onOk();
		OnClickClose();
	}

	public void OnClickClose() {
		Destroy(gameObject);
	}

	public override bool OnEscape() {
		return true;
	}
}
