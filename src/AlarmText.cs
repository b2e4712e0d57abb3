using TMPro;
using UnityEngine;

/// <summary>
/// A notice with a long, scrolling text (e.g. the maintenance notice before patching) and one OK
/// button; callback runs when it is dismissed.
/// </summary>
[Version("v4")]
public class AlarmText : SystemPopup
{
	public TextMeshProUGUI title;
	public TextMeshProUGUI message;

	System.Action callback;

	public static AlarmText ShowPopup(string title, string message, System.Action callback)
	{
		AlarmText popup = Show<AlarmText>("popup alarm text");
		popup.Init(title, message, callback);
		return popup;
	}

	void Init(string title, string message, System.Action callback)
	{
		this.title.text = title;
		this.message.text = message;
		this.callback = callback;
	}

	public void OnClickOk()
	{
		if (callback != null) callback();
		Destroy(gameObject);
	}

	public override bool OnEscape()
	{
		OnClickOk();
		return true;
	}
}
