/*
 * Asks whether to unlock a box. Assigning box fills the icon, the name and the titan count; the
 * setter reads the box's data, so it needs a box. Unlock runs onUnlock and then destroys the
 * popup. Cancel and escape only destroy it, and any LeanTween tweens on the object are cancelled
 * on destroy.
 */
using UnityEngine;
using TMPro;

public class PopupUnlockBox : SystemPopup {
	BoxItem m_box;

	public TextMeshProUGUI boxName;
	public UIItemDataSlot icon;
	public TextMeshProUGUI titan;
	public System.Action onUnlock;

	public BoxItem box { get { return m_box; } set {
		m_box = value;
		icon.GetIcon(m_box.data.icon);
		boxName.text = box.data.displayName;
		titan.text = string.Format("{0}", m_box.titan);
	}}

	protected override void OnCallDestroy() {
		LeanTween.cancel(gameObject);
	}

	public void OnClickProbability() {
		PopupProbabilityInfo.ShowPopup(box);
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
