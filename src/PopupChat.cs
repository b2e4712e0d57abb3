using Galrarel;
using Galrarel.Network;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The chat window: the lines ChatManager has received, an input that goes to the whisper target
/// or the channel (or is shouted while shout is on). Finding a whisper target opens its own
/// popup, which hands the target to the chat manager.
/// </summary>
[Version("v4")]
public class PopupChat : Popup<PopupChat>
{
	public InputField input;
	public TextMeshProUGUI lines;
	public bool isShout;

	public static PopupChat ShowPopup()
	{
		return _Show("popup chat");
	}

	public override bool IsInited()
	{
		return true;
	}

	void OnEnable()
	{
		if (ChatManager.Instance == null)
		{
			return;
		}
		ChatManager.Instance.onMessage += OnMessage;
		lines.text = string.Empty;
		foreach (IMessage m in ChatManager.Instance.messages)
		{
			OnMessage(m);
		}
	}

	void OnDisable()
	{
		if (ChatManager.Instance != null)
		{
			ChatManager.Instance.onMessage -= OnMessage;
		}
	}

	void OnMessage(IMessage message)
	{
		lines.text += message.form + "\n";
	}

	/// <summary>
	/// A line with a filtered word stays in the input and a toast says why.
	/// </summary>
	public void OnClickSend()
	{
		string msg = input.text;
		if (string.IsNullOrEmpty(msg) || ChatManager.Instance == null)
		{
			return;
		}
		if (!Curse.IsValidMessage(msg))
		{
			Toast.Show(GameString.GetString("msg_invalid_chat"));
			return;
		}
		bool sent = isShout ? ChatManager.Instance.Shout(msg) : ChatManager.Instance.Send(msg);
		if (sent)
		{
			input.text = string.Empty;
		}
	}

	public void OnClickShout()
	{
		isShout = !isShout;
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
