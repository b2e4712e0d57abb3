/*
 * Offers open and unlock actions for a waiting box. Assigning a non-null box fills the icon, the
 * name and a label from the detail's e_val; assigning null only clears the field. Open and unlock
 * each run their callback and then destroy the popup, while cancel and escape only destroy it.
 * Tweens on the object are cancelled on destroy.
 */
using UnityEngine;
using TMPro;

public class PopupWaitBox : SystemPopup {
	BoxItem m_box;

	public TextMeshProUGUI boxName;
	public UIItemDataSlot icon;
	public TextMeshProUGUI titan;
	public System.Action onOpen;
	public System.Action onUnlock;

	public BoxItem box { get { return m_box; } set {
		m_box = value;
		if(m_box == null) return;
		icon.GetIcon(m_box.data.icon);
		boxName.text = box.data.displayName;
		titan.text = string.Format("{0}", m_box.detail.e_val);
	}}

	protected override void OnCallDestroy() {
		LeanTween.cancel(gameObject);
	}

	public void OnClickProbability() {
		PopupProbabilityInfo.ShowPopup(box);
	}

	public void OnClickOpen() {
		if (onOpen != null) onOpen();
		Destroy(gameObject);
	}

	public void OnClickUnlock() {
		if (onUnlock != null) onUnlock();
		Destroy(gameObject);
	}

	public void OnClickCancel() {
		Destroy(gameObject);
	}

	public override bool OnEscape() {
		OnClickCancel();
		return true;
	}
}
