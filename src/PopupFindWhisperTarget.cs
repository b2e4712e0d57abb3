/*
 * Asks for a player name to whisper to. An empty name clears the whisper target and closes the
 * popup; any other name is searched through ChatManager, and the coroutine checks once per frame
 * until the search ends, then closes the popup if the user was found or shows a toast if not.
 */
using System.Collections;

using Galrarel;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class PopupFindWhisperTarget : Popup<PopupFindWhisperTarget>
{
	public InputField input;

	PopupChat chatUI;

	public static PopupFindWhisperTarget Show(PopupChat chatUI)
	{
		PopupFindWhisperTarget popup = _Show("popup find whisper target");
		popup.Init(chatUI);
		return popup;
	}

	public override bool IsInited()
	{
		return true;
	}

	ChatManager m_manager;
	/// <summary>
	/// Gets ChatManager.Instance the first time it is needed and keeps it.
	/// </summary>
	ChatManager manager
	{
		get
		{
			if (m_manager == null) m_manager = ChatManager.Instance;
			return m_manager;
		}
	}

	void Init(PopupChat chatUI)
	{
		this.chatUI = chatUI;
	}

    public void OnClickOk()
    {
		string name = input.text; // null입력으로 초기화
		if (string.IsNullOrEmpty(name))
		{
			manager.SetWhisperTarget(null);
			OnClickClose();
		}
		else
		{
			CoroutineRunner.Start(_Find(name));
		}
    }

	IEnumerator _Find(string nname)
	{
		manager.FindWhisperTarget(nname);
		while (manager.waitFindUser == true)
		{
			yield return new WaitForEndOfFrame();
		}

		// An empty target or "0" counts as not found; the popup stays open so the player can try
		// another name.
		if (manager.whisperTarget == string.Empty || manager.whisperTarget == "0")
		{
			Toast.Show(GameString.GetString("msg_cannot_find_user"), 3);
		}
		else
		{
			OnClickClose();
		}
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
