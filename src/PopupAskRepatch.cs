using TMPro;
using UnityEngine;

/// <summary>
/// Asks before the game quits to download every asset again; cbOk runs on OK, cbCancel on Cancel
/// or back.
/// </summary>
[Version("v4")]
public class PopupAskRepatch : SystemPopup
{
	public TextMeshProUGUI title;
	public TextMeshProUGUI message;

	System.Action cbOk;
	System.Action cbCancel;

	public static PopupAskRepatch ShowPopup(string title, string message, System.Action cbOk, System.Action cbCancel)
	{
		PopupAskRepatch popup = Show<PopupAskRepatch>("popup ask repatch");
		popup.title.text = title;
		popup.message.text = message;
		popup.cbOk = cbOk;
		popup.cbCancel = cbCancel;
		return popup;
	}

	public void OnClickOk()
	{
		if (cbOk != null) cbOk();
		Destroy(gameObject);
	}

	public void OnClickCancel()
	{
		if (cbCancel != null) cbCancel();
		Destroy(gameObject);
	}

	public override bool OnEscape()
	{
		OnClickCancel();
		return true;
	}
}
