using System;
using UnityEngine;

/// <summary>
<<<<<<< HEAD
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
=======
/// Moves and scales its object between a rewound pose and a played pose over a few frames.
/// The end callbacks get the object's name; one that returns false is dropped after the call.
/// </summary>
public class UIMotion : MonoBehaviour
{
	public Vector3 rewindPosition;
	public Vector3 playPosition;
	public Vector3 rewindScale = Vector3.one;
	public Vector3 playScale = Vector3.one;
	public float duration = 0.3f;
	public LeanTweenType ease = LeanTweenType.easeOutQuart;
>>>>>>> main

	public Func<string, bool> onPlayEnd;
	public Func<string, bool> onRewindEnd;

<<<<<<< HEAD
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
=======
	float pose;
	int tweenId;
>>>>>>> main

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

<<<<<<< HEAD
	void Move(float to, float delay, Action onEnd)
	{
		Stop();
		float time = duration * Mathf.Abs(to - progress);
		LTDescr tween = LeanTween.value(gameObject, progress, to, time).setDelay(delay)
			.setOnUpdate((float v) => Apply(v))
			.setOnComplete(() => { tweenId = -1; Apply(to); onEnd(); });
		tweenId = tween.uniqueId;
=======
	public void Play(float delay)
	{
		Run(1f, delay);
	}

	public void Rewind(float delay)
	{
		Run(0f, delay);
	}

	/// <summary>
	/// Runs from the current pose, so a rewind started halfway through a play turns back at once.
	/// </summary>
	void Run(float to, float delay)
	{
		Stop();
		float from = pose;
		tweenId = LeanTween.value(gameObject, from, to, duration * Mathf.Abs(to - from)).setDelay(delay).setEase(ease)
			.setOnUpdate(Apply).setOnComplete(() => {
				tweenId = 0;
				if (to > 0f)
				{
					if (onPlayEnd != null && !onPlayEnd(name)) onPlayEnd = null;
				}
				else
				{
					if (onRewindEnd != null && !onRewindEnd(name)) onRewindEnd = null;
				}
			}).uniqueId;
>>>>>>> main
	}

	void Stop()
	{
<<<<<<< HEAD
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
=======
		if (tweenId != 0) LeanTween.cancel(tweenId, false);
		tweenId = 0;
	}

	void Apply(float t)
	{
		pose = t;
		transform.localPosition = Vector3.Lerp(rewindPosition, playPosition, t);
		transform.localScale = Vector3.Lerp(rewindScale, playScale, t);
>>>>>>> main
	}
}
