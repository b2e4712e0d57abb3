/*
 * Asks the player to confirm an action on a box. Assigning box fills the name and icon, so it
 * needs a box with data after the popup exists. Confirm runs onConfirm before destroying the
 * popup, while cancel and the back key only destroy it.
 */
using System;
using TMPro;
using UnityEngine;

[Version("v4")]
public class PopupEndBox : SystemPopup
{
	BoxItem m_box;

	public UIItemDataSlot icon;
	public TextMeshProUGUI boxName;

	public BoxItem box
	{
		get { return m_box; }
		set
		{
			// The name and icon come from the new value at once, so a null box or null data fails
			// here.
			m_box = value;
			boxName.text = box.data.displayName;
			icon.GetIcon(m_box.data.icon);
		}
	}

	public Action onConfirm;

	protected override void OnCallDestroy()
	{
		LeanTween.cancel(gameObject);
	}

	public void OnClickConfirm()
	{
		if (onConfirm != null)
			onConfirm();
		Destroy(gameObject);
	}

	public void OnClickCancel()
	{
		Destroy(gameObject);
	}

	public override bool OnEscape()
	{
		OnClickCancel();

		return true;
	}
}
