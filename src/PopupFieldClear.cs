/*
 * Shows a notice that a field was cleared, with its label and background image; OK runs onOk
 * before closing, and the back key is taken but does nothing.
 */
using System;

using Galrarel;
using UnityEngine;
using UnityEngine.UI;
using TMPro;


public class PopupFieldClear : SystemPopup
{
	public TextMeshProUGUI fieldName;
	public Image img;
	public Action onOk;
	public static PopupFieldClear ShowPopup(Field f)
	{
		PopupFieldClear popup = Show<PopupFieldClear>("popup field clear");
		popup.Init(f);
		return popup;
	}

	void Init(Field f)
	{
		// World 2, field index 5 and display name "Cave" give "2-5 Cave".
		fieldName.text = f.world.no + "-" + f.data.idx + " " + f.displayName;

		ImagePool.LoadSprite(img, "s/bg", "s" + f.no);
	}

	public new void OnClickOk()
	{
		if(onOk != null) onOk();
		OnClickClose();
	}

	public new void OnClickClose()
	{
		Destroy(gameObject);
	}

	/// <summary>
	/// Returns true without closing, so the back key is used up and the popup stays open.
	/// </summary>
	public override bool OnEscape()
	{
		return true;
	}
}
