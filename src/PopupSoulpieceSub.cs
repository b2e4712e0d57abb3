/*
 * A small menu that opens the ability level-up popup or the ability setting popup, closes itself,
 * and then calls onButton.
 */
using UnityEngine;
using System;
using Galrarel;

[Version("v4")]
public class PopupSoulpieceSub : SystemPopup
{
	[Header("[PopupSoulpieceSub]")]
	public Action onButton;

	#region system

	public static PopupSoulpieceSub ShowPopup()
	{
		PopupSoulpieceSub popup = SystemPopup.Show<PopupSoulpieceSub>("popup soulpiece sub", true);
		popup.Init();
		return popup;
    }
	
	private void Init()
	{
	}

	#endregion

	#region button

	public void OnClickAbilityLevelUp()
	{
		PopupAbilityLevelup.ShowPopup();
		OnClose();
		if(onButton != null) {
			onButton();
		}
    }
	
	public void OnClickAbilitySetting()
	{
		PopupAbilitySetting.ShowPopup();
		OnClose();
		if(onButton != null) {
			onButton();
		}
	}

	#endregion
		
	public void OnClose()
	{
		// The time scale is zeroed only for the Destroy call and restored at once, so it is left
		// as it was.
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
