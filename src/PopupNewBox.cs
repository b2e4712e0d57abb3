/*
 * Shows a newly gained box; OK plays a reveal where the icon flashes white for half a second, then
 * hides while the box list shows its new-box effect, and one second later onClose is raised. The
 * ing flag keeps OK from starting the reveal twice.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

using System;
using System.Collections;
using System.Collections.Generic;
using Utility;

[Version("v4")]
public class PopupNewBox : MonoBehaviour {
	private BoxItem m_box = null;
	public UIBigBox icon;
	public UITwinkle twinkle;
	public UIBoxes boxes;
	public TextMeshProUGUI boxName;

	public System.Action onClose = null;

	public BoxItem box {
		get { return m_box;  }
		// Setting the box also fills the name and icon, so a null value throws here.
		set {
			m_box = value;
			boxName.text = box.data.displayName;
			icon.SetIcon(m_box.data);
		}
	}
	bool ing = false;

	public void OnClickOk() {
		if(ing) return;
		StartCoroutine (SetEffect ());
	}

	public void OnClickCancel() {
		if(onClose != null) {
			onClose();
		}
	}
	
	public bool OnEscape() {
		OnClickCancel();
		return true;
	}

	private IEnumerator SetEffect()
	{
		ing = true;
		float first_time = 0.5f;
		icon.SetWhiteEffect (first_time);
		twinkle.spawnDelay = 0.1f;
		twinkle.spawnType = 1;
		yield return new WaitForSeconds (first_time);
		icon.gameObject.SetActive (false);
		boxes.Show ();
		boxes.SetNewBoxEffect ();
		yield return new WaitForSeconds (1);
		OnClickCancel ();
	}
}
