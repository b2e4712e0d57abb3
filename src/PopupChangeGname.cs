/*
 * Validates a typed group name on the client and only then sends it from a coroutine; the popup
 * closes itself only after the server accepts it, and on an error it stays open with the name
 * still typed.
 */
using System.Collections;
using Galrarel;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Changes the group name: the same length (2 to 12) and word checks as a nickname, then
/// setUserInfo with g_nm. On success the profile that opened it shows the new name.
/// </summary>
[Version("v4")]
public class PopupChangeGname : SystemPopup
{
	public InputField input;
	public int minLength = 2, maxLength = 12;

	public PopupUserInfo userInfo;

	bool busy;

	public static PopupChangeGname ShowPopup()
	{
		PopupChangeGname popup = Show<PopupChangeGname>("popup change gname");
		// The field starts with the current name, so OK without an edit still sends a request.
		popup.input.text = Reef.user.gname;
		return popup;
	}

	public void OnClickOk()
	{
		// busy is cleared before the error alarm, so after a failed send the player can tap OK
		// again.
		if (busy) return;
		string gname = input.text;
		if (string.IsNullOrEmpty(gname) || gname.Length < minLength || gname.Length > maxLength) {
			SystemLayer.ShowAlarm(GameString.GetString("label_warning"), GameString.GetStringFormat("form_nname_invalid_length", minLength, maxLength));
			return;
		}
		if (!Curse.IsValidName(gname)) {
			SystemLayer.ShowAlarm(GameString.GetString("label_warning"), GameString.GetString("msg_invalid_name"));
			return;
		}
		CoroutineRunner.Start(SetGroupName(gname));
	}

	IEnumerator SetGroupName(string gname)
	{
		busy = true;
		yield return NetworkCheck.Check();
		Locker.Lock();

		var req = Reef.SetGroupName(gname);
		yield return req;

		// Release comes before the error branch, so the lock is freed on both paths.
		Locker.Release();
		busy = false;
		if (req.isError) {
			yield return SessionCheck.Check(req.errorCode);
			SystemLayer.ShowAlarm(GameString.GetString("label_error"), req.displayError);
			yield break;
		}

		if (userInfo != null) userInfo.Init();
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
