using System;
using UnityEngine;

/// <summary>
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

	public Func<string, bool> onPlayEnd;
	public Func<string, bool> onRewindEnd;

	float pose;
	int tweenId;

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
	}

	void Stop()
	{
		if (tweenId != 0) LeanTween.cancel(tweenId, false);
		tweenId = 0;
	}

	void Apply(float t)
	{
		pose = t;
		transform.localPosition = Vector3.Lerp(rewindPosition, playPosition, t);
		transform.localScale = Vector3.Lerp(rewindScale, playScale, t);
	}
}
