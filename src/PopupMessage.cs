/*
 * Displays one post's contents; OK, Cancel and Escape all destroy it, and OnCallDestroy stops its
 * tweens before calling onClose.
 */
using System;
using UnityEngine;


[Version("v4")]
public class PopupMessage : SystemPopup
{
	PostData data;
	public System.Action onClose;
	public UIPostInfo contents;

	public static PopupMessage Show(PostData data)
	{
		PopupMessage popup = Show<PopupMessage>("popup message");
		popup.Init(data);
			
		return popup;
	}

	public void Init(PostData data)
	{
		this.data = data;
		contents.data = data;
		// The canvas alpha is left at 0, so the popup is invisible until it is raised.
		canvas.alpha = 0;
	}

	protected override void OnCallDestroy()
	{
		LeanTween.cancel(gameObject);

		if(this.onClose != null) onClose();
	}

	public void OnClickOk()
	{
		OnClose();	    
	}

	public void OnClickCancel()
	{
		OnClose();	    
	}

	public void OnClose()
	{
		Destroy(gameObject);
	}

	public override bool OnEscape()
	{
		OnClickCancel();
		return true;
	}
}
