using System;
using UnityEngine;

/// <summary>
/// Plays a row of motions one after another, each starting interval seconds after the one
/// before; rewinds them in the reverse order. The callback runs when the last one has ended.
/// </summary>
public class UIMotionInterval : MonoBehaviour
{
	public UIMotion[] motions;
	public float interval = 0.05f;

	public void Play()
	{
		Play(null);
	}

	public void Play(Action onEnd)
	{
		Run(true, onEnd);
	}

	public void Rewind(Action onEnd)
	{
		Run(false, onEnd);
	}

	void Run(bool play, Action onEnd)
	{
		int cnt = motions == null ? 0 : motions.Length;
		float end = 0f;
		for (int i = 0; i < cnt; i++)
		{
			var motion = motions[play ? i : cnt - 1 - i];
			if (motion == null)
				continue;
			float delay = i * interval;
			if (play) motion.Play(delay);
			else motion.Rewind(delay);
			end = Mathf.Max(end, delay + motion.duration);
		}
		if (onEnd != null)
			LeanTween.delayedCall(end, onEnd);
	}
}
