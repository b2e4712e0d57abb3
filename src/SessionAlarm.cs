/*
 * Session alarm singleton that registers itself in Awake and starts hidden. Show stores a callback
 * that runs when OK is pressed.
 */
using UnityEngine;

public class SessionAlarm : MonoBehaviour
{
	static SessionAlarm _this;
	System.Action callback;

	public static void Show(System.Action callback)
	{
		// Does nothing when no instance has awoken yet.
		if (_this == null) return;
		_this.callback = callback;
		_this.gameObject.SetActive(true);
	}

	public static void Hide()
	{
		if (_this == null) return;
		_this.gameObject.SetActive(false);
	}

	void Awake()
	{
		_this = this;
		Hide();
	}

	public void OnOk()
	{
		// Only runs the stored callback; hiding is left to the callback or to Hide.
		if (callback != null) callback();
	}
}
