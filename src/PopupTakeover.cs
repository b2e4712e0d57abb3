/*
 * Two popups for getting an account takeover key. The warning popup opens the key popup when
 * confirmed and then closes itself. The key popup requests an account reset from the server and
 * shows the returned id and password.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using TMPro;

public class PopupGetTakeoverKeyWarning : SystemPopup
{
	public static PopupGetTakeoverKeyWarning ShowPopup()
	{
		PopupGetTakeoverKeyWarning popup = Show<PopupGetTakeoverKeyWarning>("popup get takeover key warning");
		return popup;
	}

	public void OnClickOk()
	{
		PopupGetTakeoverKey.ShowPopup();
		OnClickClose();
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

public class PopupGetTakeoverKey : SystemPopup
{
	public TextMeshProUGUI id;
	public TextMeshProUGUI pw;
	public GameObject OkButton;
	public GameObject receiveMsg;
	public static PopupGetTakeoverKey ShowPopup()
	{
		PopupGetTakeoverKey popup = Show<PopupGetTakeoverKey>("popup get takeover key");
		popup.Init();
		return popup;
	}

	/// <summary>
	/// Starts with empty fields and the OK button ready to send a request.
	/// </summary>
	private void Init()
	{
		id.text = string.Empty;
		pw.text = string.Empty;
		OkButton.SetActive(true);
		receiveMsg.SetActive(false);
	}

	public void OnClickOk()
	{
		Galrarel.CoroutineRunner.Start(SetAccountReset());
	}

	/// <summary>
	/// On error the session is checked and the raw request error is toasted for one second. On
	/// success the credentials are shown and the OK button is hidden, so this popup cannot send the
	/// request again.
	/// </summary>
	private IEnumerator SetAccountReset()
	{
		yield return NetworkCheck.Check();
		var request = Reef.SetAccountReset();
		yield return request;
		if (request.isError)
		{
			yield return SessionCheck.Check(request.response.error);
			Toast.Show(request.error, 1f);
			yield break;
		}
		id.text = request.response.id;
		pw.text = request.response.pw;
		OkButton.SetActive(false);
		receiveMsg.SetActive(true);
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
