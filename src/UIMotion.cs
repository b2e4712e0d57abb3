using System;
using UnityEngine;

/// <summary>
/// A move of a UI part between its rewound state (from: position offset and alpha) and its played
/// state (to). Play and Rewind run it over duration after a delay; SetPlay and SetRewind jump to
/// the end. onPlayEnd and onRewindEnd get the motion's name when a move ends; a callback that
/// returns true is dropped after that call.
/// </summary>
[Version("v4")]
public class UIMotion : MonoBehaviour
{
	public float duration = 0.2f;
	public Vector3 fromOffset;
	public float fromAlpha = 0f;
	public CanvasGroup canvas;

	public Func<string, bool> onPlayEnd;
	public Func<string, bool> onRewindEnd;

	Vector3 origin;
	bool originSet;
	float progress = 1f;
	int tweenId = -1;

	void Awake()
	{
		SetOrigin();
	}

	public void Play(float delay)
	{
		Move(1f, delay, () => onPlayEnd = Call(onPlayEnd));
	}

	public void Rewind(float delay)
	{
		Move(0f, delay, () => onRewindEnd = Call(onRewindEnd));
	}

	public void SetPlay()
	{
		Stop();
		Apply(1f);
	}

	public void SetRewind()
	{
		Stop();
		Apply(0f);
	}

	void Move(float to, float delay, Action onEnd)
	{
		Stop();
		float time = duration * Mathf.Abs(to - progress);
		LTDescr tween = LeanTween.value(gameObject, progress, to, time).setDelay(delay)
			.setOnUpdate((float v) => Apply(v))
			.setOnComplete(() => { tweenId = -1; Apply(to); onEnd(); });
		tweenId = tween.uniqueId;
	}

	void Stop()
	{
		if (tweenId >= 0) LeanTween.cancel(tweenId, false);
		tweenId = -1;
	}

	void Apply(float v)
	{
		SetOrigin();
		progress = v;
		transform.localPosition = origin + fromOffset * (1f - v);
		if (canvas != null) canvas.alpha = fromAlpha + (1f - fromAlpha) * v;
	}

	void SetOrigin()
	{
		if (originSet) return;
		originSet = true;
		origin = transform.localPosition;
	}

	Func<string, bool> Call(Func<string, bool> callback)
	{
		if (callback == null) return null;
		return callback(name) ? null : callback;
	}
}
