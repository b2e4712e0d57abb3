using UnityEngine;

/// <summary>
/// One piece of a dialog screen (a portrait, the centre text or a scene). The popup reuses each
/// piece: the speaking one is brought to the front, the silent ones are dimmed.
/// </summary>
[Version("v4")]
public class DialogUnit : MonoBehaviour
{
	public CanvasGroup canvas;
	public float backgroundAlpha = 0.5f;

	RectTransform m_rt;

	public RectTransform rt
	{
		get
		{
			if (m_rt == null) m_rt = transform as RectTransform;
			if (m_rt == null) m_rt = GetComponent<RectTransform>();
			return m_rt;
		}
	}

	public void SetActive(bool val)
	{
		gameObject.SetActive(val);
	}

	public void SetBackground()
	{
		if (canvas != null) canvas.alpha = backgroundAlpha;
	}

	public void SetForeground()
	{
		if (canvas != null) canvas.alpha = 1f;
	}

	/// <summary>
	/// Centres the unit on its parent (the dialog's viewport), which it fills as the prefab sizes it.
	/// </summary>
	public void SetFullScreen()
	{
		if (rt == null) return;
		rt.anchoredPosition = Vector2.zero;
	}

	/// <summary>
	/// Draws the unit above the others.
	/// </summary>
	public void SetLast()
	{
		if (transform.parent == null) return;
		transform.SetSiblingIndex(transform.parent.childCount - 1);
	}
}
