/*
 * Announces a cleared world by name. Pressing OK runs the onOk callback first and then closes the
 * popup.
 */
using Galrarel;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class PopupWorldClear : SystemPopup
{
	public TextMeshProUGUI worldName;
	public Image img;

	public System.Action onOk;

	public static PopupWorldClear ShowPopup(World w)
	{
		var ui = Show<PopupWorldClear>("popup world clear");
		ui.Init(w);
		return ui;
	}

	void Init(World w)
	{
		worldName.text = w.displayName;
	}

	public void OnClickOk()
	{
		if (onOk != null) onOk();
		Destroy(gameObject);
	}

	public override bool OnEscape()
	{
		// Escape is consumed but leaves the popup open.
		return true;
	}
}
