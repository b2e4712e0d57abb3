/*
 * Announces a dropped box by name and hands the box to a contents view. OK, cancel and the back
 * key all close it. onClose is raised from OnCallDestroy, so it fires whichever path destroys the
 * popup.
 */
using System;
using TMPro;
using UnityEngine;

[Version("v4")]
public class PopupDropBox : SystemPopup
{
	BoxItem box;

	public TextMeshProUGUI msg;
	public Action onClose;

	public UIBoxReward contents;

	public static PopupDropBox Show(BoxItem box)
	{
		PopupDropBox p = SystemPopup.Show<PopupDropBox>("popup drop box", false);
		p.Init(box);
		return p;
	}

	public void Init(BoxItem box)
	{
		this.box = box;

		msg.text = Galrarel.GameString.GetStringFormat("form_drop_box", box.data.displayName);

		contents.box = box;

		// The canvas starts fully transparent.
		canvas.alpha = 0;
	}

	protected override void OnCallDestroy()
	{
		LeanTween.cancel(gameObject);
		if (onClose != null)
			onClose();
	}

	public void OnClickOk()
	{
		OnClose();
	}

	public void OnClickCancel()
	{
		OnClose();
	}

	public void OnClose()
	{
		Destroy(gameObject);
	}

	public override bool OnEscape()
	{
		OnClickCancel();
		return true;
	}
}
