/*
 * A small menu that opens the rune make popup or the rune menu popup, closes itself, and then
 * calls onButton.
 */
using UnityEngine;
using System;
using Galrarel;

public class PopupRuneSub : SystemPopup
{
	[Header("[PopupRuneSub]")]
	public Action onButton;
	
    public static PopupRuneSub ShowPopup()
	{
		PopupRuneSub popup = SystemPopup.Show<PopupRuneSub>("popup rune sub", true);
		return popup;
    }
	
	public void OnClickMake()
	{
        PopupRuneMake.ShowPopup();
		OnClose();
		if(onButton != null) {
			onButton();
		}
	}
	
	public void OnClickRuneMenu()
	{
        PopupRuneMenu.ShowPopup();
        OnClose();
        if(onButton != null) {
			onButton();
		}
    }

	public void OnUnderConstruction()
	{
		Toast.Show(GameString.GetString("under_construction"), 3);
	}
		
	public void OnClose()
	{
		// The time scale is set to 0 around the Destroy call and restored straight after, so it
		// ends unchanged.
		var timeScale = Time.timeScale;
		Time.timeScale = 0;
		Destroy(gameObject);
		Time.timeScale = timeScale;
	}
	
	public override bool OnEscape ()
	{
		OnClose();
		return true;
	}
}
