using UnityEngine;

/// <summary>
/// The lobby's main UI canvas and its top layer (money and user bar). Static calls go to the live
/// instance and do nothing without one (battle, patch and other scenes).
/// </summary>
[Version("v4")]
public class MainUI : MonoBehaviour
{
	static MainUI _me;

	public CanvasGroup ui;
	public TopLayer topLayer;

	/// <summary>
	/// The lobby's box slots, one for each of user.boxes, in order.
	/// </summary>
	public UIBoxSlot[] boxes;

	/// <summary>
	/// The main UI itself (menus, buttons), without the top layer.
	/// </summary>
	public static CanvasGroup canvas
	{
		get { return (_me != null) ? _me.ui : null; }
	}

	public static bool IsActiveTopLayer
	{
		get { return (_me != null && _me.topLayer != null) ? _me.topLayer.isActive : false; }
	}

	public static void EnableTopLayer()
	{
		if (_me == null || _me.topLayer == null) return;
		_me.topLayer.SetActive(true);
	}

	public static void DisableTopLayer()
	{
		if (_me == null || _me.topLayer == null) return;
		_me.topLayer.SetActive(false);
	}

	/// <summary>
	/// Shows the main UI again; with direction it fades in.
	/// </summary>
	public static void EnableUI(bool direction)
	{
		if (_me == null) return;
		_me._SetUI(true, direction);
	}

	public static void DisableUI(bool direction)
	{
		if (_me == null) return;
		_me._SetUI(false, direction);
	}

	/// <summary>
	/// The back key goes to the topmost system popup first, then to the topmost popup. False when
	/// neither took it, so the scene may handle it.
	/// </summary>
	public static bool OnEscape()
	{
		if (SystemLayer.OnEscape()) return true;
		if (PopupLayer.OnEscape()) return true;
		return false;
	}

	void Awake()
	{
		_me = this;
		for (int i = 0; i < boxes.Length; i++) boxes[i].idx = i;
	}

	void OnDestroy()
	{
		if (_me == this) _me = null;
	}

	void _SetUI(bool val, bool direction)
	{
		if (ui == null) return;
		LeanTween.cancel(ui.gameObject);
		if (val) ui.gameObject.SetActive(true);

		float alpha = val ? 1f : 0f;
		if (!direction || Time.timeScale == 0) {
			ui.alpha = alpha;
			if (!val) ui.gameObject.SetActive(false);
			return;
		}
		LeanTween.alphaCanvas(ui, alpha, 0.2f / Time.timeScale).setOnComplete(() => {
			if (!val) ui.gameObject.SetActive(false);
		});
	}
}
