using System.Collections;
using UnityEngine;

/// <summary>
/// Root of every popup: Popup&lt;T&gt; lives on PopupLayer, SystemPopup on SystemLayer. The layer parents
/// the popup, shows it once IsInited reports ready, and moves it between foreground and background
/// as other popups open above it and close again.
/// </summary>
[Version("v4")]
public abstract class PopupBase : MonoBehaviour
{
	public CanvasGroup canvas;

	/// <summary>
	/// Closed when the popup goes, so a caller can wait on it.
	/// </summary>
	[HideInInspector]
	public CustomYield request;

	RectTransform m_rectTransform;
	bool m_foreground;
	bool m_destroyed;

	public RectTransform rt
	{
		get
		{
			if (m_rectTransform == null)
			{
				m_rectTransform = transform as RectTransform;
				if (m_rectTransform == null) m_rectTransform = GetComponent<RectTransform>();
			}
			return m_rectTransform;
		}
	}

	/// <summary>
	/// Set by the layer: only the topmost popup is in the foreground. A change calls
	/// OnCallForeground or OnCallBackground; setting the same value again calls nothing.
	/// </summary>
	public bool foreground
	{
		get { return m_foreground; }
		set
		{
			if (m_foreground == value) return;
			m_foreground = value;
			if (m_destroyed) return;
			if (value) OnCallForeground();
			else OnCallBackground();
		}
	}

	public abstract bool IsInited();

	public abstract bool OnEscape();

	public abstract void Show();

	/// <summary>
	/// Called by Popup&lt;T&gt;._Show before the popup is added when it opens with a preview.
	/// </summary>
	public virtual void OnPreview()
	{
	}

	protected virtual void Start()
	{
		if (canvas == null) canvas = GetComponent<CanvasGroup>();
	}

	public void Hide()
	{
		SetActive(false);
	}

	public void SetActive(bool val)
	{
		gameObject.SetActive(val);
	}

	public void SetParent(Transform parent)
	{
		transform.SetParent(parent, false);
		transform.localScale = Vector3.one;
		transform.localPosition = Vector3.zero;
	}

	/// <summary>
	/// Kept transparent until the popup reports it is initialised, then shown.
	/// </summary>
	public IEnumerator ShowIfInited()
	{
		if (canvas != null) canvas.alpha = 0f;
		while (this != null && !IsInited())
			yield return null;
		if (this == null) yield break;
		Show();
	}

	/// <summary>
	/// Closes this popup once the popup that replaces it has loaded, so the screen is never empty
	/// between the two.
	/// </summary>
	protected IEnumerator DestroyIfLoaded(PopupBase next)
	{
		while (next != null && !next.IsInited())
			yield return null;
		if (this != null) Destroy(gameObject);
	}

	/// <summary>
	/// Popups close through this (Popup&lt;T&gt; and SystemPopup fade out first). OnCallDestroy runs
	/// before the object goes.
	/// </summary>
	public virtual void Destroy(Object obj)
	{
		if (obj == gameObject || obj == this) CallDestroy();
		Object.Destroy(obj);
	}

	protected virtual void OnCallForeground()
	{
	}

	protected virtual void OnCallBackground()
	{
	}

	protected virtual void OnCallDestroy()
	{
	}

	void OnDestroy()
	{
		// Destroyed without Destroy(obj), e.g. by a scene change.
		CallDestroy();
	}

	void CallDestroy()
	{
		if (m_destroyed) return;
		m_destroyed = true;
		OnCallDestroy();
		if (request != null) request.closed = true;
	}
}
