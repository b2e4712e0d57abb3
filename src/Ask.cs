using TMPro;
using UnityEngine;

/// <summary>
/// SystemLayer's question with OK and Cancel: cbOk or cbCancel runs, then it closes.
/// </summary>
[Version("v4")]
public class Ask : SystemPopup
{
	public TextMeshProUGUI title;
	public TextMeshProUGUI message;

	public System.Action cbOk;
	public System.Action cbCancel;

	public void Init(string title, string message)
	{
		this.title.text = title;
		this.message.text = message;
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

	/// <summary>
	/// Back counts as Cancel.
	/// </summary>
	public override bool OnEscape()
	{
		OnClickCancel();
		return true;
	}
}
