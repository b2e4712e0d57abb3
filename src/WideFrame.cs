using System;
using UnityEngine;

/// <summary>
/// A frame that widens to show more and narrows back; isWide tells the state it is moving to.
/// </summary>
public class WideFrame : MonoBehaviour
{
	public RectTransform frame;
	public float normalWidth;
	public float wideWidth;
	public float time = 0.2f;

	public bool isWide { get; private set; }

	public void OpenWideNow()
	{
		LeanTween.cancel(gameObject);
		isWide = true;
		SetWidth(wideWidth);
	}

	public void OpenWide()
	{
		OpenWide(null);
	}

	public void OpenWide(Action onEnd)
	{
		isWide = true;
		Move(wideWidth, onEnd);
	}

	public void CloseWide()
	{
		CloseWide(null);
	}

	public void CloseWide(Action onEnd)
	{
		isWide = false;
		Move(normalWidth, onEnd);
	}

	void Move(float to, Action onEnd)
	{
		LeanTween.cancel(gameObject);
		var d = LeanTween.value(gameObject, frame.sizeDelta.x, to, time).setOnUpdate(SetWidth);
		if (onEnd != null) d.setOnComplete(onEnd);
	}

	void SetWidth(float w)
	{
		frame.sizeDelta = new Vector2(w, frame.sizeDelta.y);
	}
}
