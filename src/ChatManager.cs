using System;
using System.Collections.Generic;
using Galrarel;
using Galrarel.Network;
using UnityEngine;

/// <summary>
/// Keeps the chat connection to Reef.chat_url ("host:port"), the lines received on it, the
/// channel and the whisper target. Lines go out only after Curse passes them.
/// </summary>
[Version("v4")]
public class ChatManager : MonoBehaviour
{
	private static ChatManager _this;
	public static ChatManager Instance { get { return _this; } }

	public int channel = ReefDefine.min_chat_channel_no;

	/// <summary>
	/// unum of the whisper target: null for none, "" or "0" after a find that matched nobody.
	/// </summary>
	public string whisperTarget;
	public string whisperTargetName;
	public bool waitFindUser;

	public List<IMessage> messages = new List<IMessage>();
	public Action<IMessage> onMessage;

	ChatClient client;

	public bool connected
	{
		get { return client != null && client.available; }
	}

	void Awake()
	{
		_this = this;
		client = gameObject.AddComponent<ChatClient>();
		client.onReceivedMessage = OnReceived;
	}

	void Start()
	{
		Connect();
	}

	void OnDestroy()
	{
		if (connected)
		{
			client.Disconnect();
		}
	}

	public bool Connect()
	{
		if (connected)
		{
			return true;
		}
		if (string.IsNullOrEmpty(Reef.chat_url))
		{
			return false;
		}
		int colon = Reef.chat_url.LastIndexOf(':');
		int port;
		if (colon < 0 || !int.TryParse(Reef.chat_url.Substring(colon + 1), out port))
		{
			Debug.LogWarningFormat("chat_url without a port : {0}", Reef.chat_url);
			return false;
		}
		return client.StartClient(Reef.chat_url.Substring(0, colon), port);
	}

	/// <summary>
	/// Sends a line to the whisper target when one is set, else to the channel. A line Curse
	/// refuses is not sent and false is returned.
	/// </summary>
	public bool Send(string msg)
	{
		if (!IsSendable(msg))
		{
			return false;
		}
		if (HasWhisperTarget())
		{
			ChatUserWhisperSend whisper = new ChatUserWhisperSend();
			whisper.target = whisperTarget;
			whisper.message = msg;
			client.Write(whisper);
			// The server hands a whisper to its target only, so the sender keeps its own line.
			Add(whisper);
			return true;
		}
		ChatUserNormal normal = new ChatUserNormal();
		normal.message = msg;
		client.Write(normal);
		return true;
	}

	public bool Shout(string msg)
	{
		if (!IsSendable(msg))
		{
			return false;
		}
		ChatUserScreamingSend shout = new ChatUserScreamingSend();
		shout.message = msg;
		client.Write(shout);
		return true;
	}

	bool IsSendable(string msg)
	{
		return connected && !string.IsNullOrEmpty(msg) && Curse.IsValidMessage(msg);
	}

	bool HasWhisperTarget()
	{
		return !string.IsNullOrEmpty(whisperTarget) && whisperTarget != "0";
	}

	/// <summary>
	/// Asks the server for the nickname; waitFindUser stays true until the reply sets
	/// whisperTarget.
	/// </summary>
	public void FindWhisperTarget(string nname)
	{
		if (!connected)
		{
			whisperTarget = string.Empty;
			return;
		}
		waitFindUser = true;
		ChatUserFindSend find = new ChatUserFindSend();
		find.nname = nname;
		client.Write(find);
	}

	public void SetWhisperTarget(string unum)
	{
		whisperTarget = unum;
		if (unum == null)
		{
			whisperTargetName = null;
		}
	}

	void OnReceived(IMessage message)
	{
		if (message == null)
		{
			return;
		}
		if (message.cmd == ChatCmd.CHAT_CMD_USER_FIND_RECEIVE)
		{
			whisperTarget = message.unum;
			whisperTargetName = message.nname;
			waitFindUser = false;
		}
		Add(message);
	}

	void Add(IMessage message)
	{
		messages.Add(message);
		if (onMessage != null)
		{
			onMessage.Invoke(message);
		}
	}
}
