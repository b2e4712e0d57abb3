/*
 * Lists the given open limits: Init clones the item template once per entry under the list
 * transform, activating each clone, and sets the canvas alpha to zero. OK or escape destroys the
 * popup.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

using System;
using System.Collections.Generic;
using Galrarel;

[Version("v4")]
public class PopupOpenLimit: SystemPopup {
	public OpenLimitItem item;
	public Transform list;

	static public PopupOpenLimit Show(List<OpenLimit> list) {
		PopupOpenLimit popup = Show<PopupOpenLimit>("popup openlimit", false);
		popup.Init (list);
		return popup;
	}

	public void Init(List<OpenLimit> list) {
		canvas.alpha = 0f;
		for (int i = 0, cnt = list.Count; i < cnt; i++) {
			OpenLimitItem p = Instantiate<OpenLimitItem>(item);
			p.openLimit = list[i];
			p.transform.SetParent(this.list, false);
			p.gameObject.SetActive(true);
		}
	}

	public void OnClickOk() {
		Destroy(gameObject);
	}

	public override bool OnEscape() {
		OnClickOk();
		return true;
	}
}
