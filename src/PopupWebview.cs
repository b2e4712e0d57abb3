using HedgehogTeam.EasyTouch;
using Galrarel;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PopupWebview : SystemPopup
{
	/// <summary>
	/// Created in Init. Set to null once the web view asks to close, so the popup no longer holds
	/// it.
	/// </summary>
	public UniWebView webview;

	public static PopupWebview Show(string url)
	{
		PopupWebview ui = Show<PopupWebview>("popup webview");
		ui.Init(url);
		return ui;
	}

	public void Init(string url)
	{
		GameObject obj = new GameObject("UniWebView");
		webview = obj.AddComponent<UniWebView>();
		Rect r = new SafeArea().rect;
		// The frame moves down by 65 and shrinks by 65, so its bottom edge stays put. For example,
		// a safe area at y 0 with height 1000 becomes y 65 with height 935.
		r.y += 65;
		r.height -= 65;
		webview.Frame = r;
		webview.Load(url);
		webview.Show();
		webview.OnShouldClose += view =>
		{
			webview = null;
			OnClose();
			// Returning true lets the web view go ahead with its own close.
			return true;
		};
	}

	public void OnClickClose()
	{
		UnityEngine.Object.Destroy(webview);
		OnClose();
	}

	public void OnClose()
	{
		Destroy(gameObject);
	}

	/// <summary>
	/// Reports Escape as handled without closing anything.
	/// </summary>
	public override bool OnEscape() { return true; }
}
