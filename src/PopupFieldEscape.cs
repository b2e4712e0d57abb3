/*
 * A menu for leaving a field: Lobby sets the field state to Giveup and closes, Quit exits the app,
 * and closing or the back key runs callback before the popup is destroyed.
 */
using System;

using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class PopupFieldEscape : SystemPopup 
{
	public Action callback;
	public static PopupFieldEscape Show()
	{
		PopupFieldEscape popup = Show<PopupFieldEscape>("popup field escape");
		return popup;
	}

	public override bool IsInited()
	{
		return true;
	}

	public override bool OnEscape()
	{
		OnClickClose();
		return true;
	}

	public void OnClickLobby()
	{
		FieldManager.me.state = FieldState.Giveup;
		OnClickClose();
	}

	public void OnClickQuit()
	{
		Application.Quit();
	}

	public new void OnClickClose()
	{
		if (callback != null) callback();
		Destroy(gameObject);
	}
}
