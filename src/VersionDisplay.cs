using TMPro;
using UnityEngine;

/// <summary>
/// Shows the client version and, once logged in, the server's name, e.g. "v1.0.3 (alpha)".
/// </summary>
[Version("v4")]
public class VersionDisplay : MonoBehaviour
{
	static VersionDisplay _me;

	public TextMeshProUGUI text;

	public static void SetServerName()
	{
		if (_me == null) return;
		_me.SetText();
	}

	void OnEnable()
	{
		_me = this;
		SetText();
	}

	void OnDisable()
	{
		if (_me == this) _me = null;
	}

	void SetText()
	{
		if (text == null) return;
		string ver = "v" + Application.version;
		if (!string.IsNullOrEmpty(Reef.serverName)) ver += " (" + Reef.serverName + ")";
		text.text = ver;
	}
}
