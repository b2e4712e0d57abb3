using UnityEngine;

/// <summary>
/// The chat window. Finding a whisper target opens its own popup, which hands the target to the
/// chat manager.
/// </summary>
[Version("v4")]
public class PopupChat : Popup<PopupChat>
{
	public static PopupChat ShowPopup()
	{
		return _Show("popup chat");
	}

	public override bool IsInited()
	{
		return true;
	}

	public void OnClickWhisperTarget()
	{
		PopupFindWhisperTarget.Show(this);
	}

	public void OnClickClose()
	{
		Destroy(gameObject);
	}

	public override bool OnEscape()
	{
		OnClickClose();
		return true;
	}
}
