/*
 * Asks whether to unlock a box, showing its icon, name and currentTitan value. Unlock raises
 * onUnlock and then destroys the popup, probability opens the box's probability popup, and cancel
 * or escape just destroys it.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

using System;
using Galrarel;

public class PopupOpenBox: SystemPopup {
	BoxItem m_box = null;
	public TextMeshProUGUI boxName;
	public UIItemDataSlot icon;
	public TextMeshProUGUI titan;
	public System.Action onUnlock;
    
	public BoxItem box {
		get { return m_box; }
		set {
			m_box = value;
			icon.GetIcon (m_box.data.icon);
            boxName.text = box.data.displayName;
            titan.text = string.Format ("{0}", m_box.currentTitan);
		}
	}

	/// <summary>
	/// Cancels any LeanTween tweens on this object as the popup is destroyed.
	/// </summary>
	protected override void OnCallDestroy()
	{
		LeanTween.cancel (gameObject);
	}
	
	public void OnClickUnlock() {
		if(onUnlock != null ) {
			onUnlock();
		}
		Destroy(gameObject);
	}

	public void OnClickProbability() {
		PopupProbabilityInfo.ShowPopup(box);
	}

	public void OnClickCancel() {
		Destroy(gameObject);
	}
	
	public override bool OnEscape() {
		OnClickCancel();
		return true;
	}
}
