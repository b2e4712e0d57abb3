using TMPro;
using UnityEngine;

/// <summary>
/// SystemLayer's notice with a single OK button; callback runs when it is dismissed.
/// </summary>
[Version("v4")]
public class Alarm : SystemPopup
{
	public TextMeshProUGUI title;
	public TextMeshProUGUI message;

	public System.Action callback;

	public void Init(string title, string message)
	{
		this.title.text = title;
		this.message.text = message;
	}

	/// <summary>
	/// The callback runs before the popup closes.
	/// </summary>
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
