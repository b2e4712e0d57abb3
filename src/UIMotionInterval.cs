using System;
using UnityEngine;

/// <summary>
<<<<<<< HEAD
/// Several motions played one after another, interval seconds apart (e.g. menu buttons coming in
/// one by one), and rewound in the reverse order. The callback runs when the last one ends.
/// </summary>
[Version("v4")]
=======
/// Plays a row of motions one after another, each starting interval seconds after the one
/// before; rewinds them in the reverse order. The callback runs when the last one has ended.
/// </summary>
>>>>>>> main
public class UIMotionInterval : MonoBehaviour
{
	public UIMotion[] motions;
	public float interval = 0.05f;

	public void Play()
	{
		Play(null);
	}

<<<<<<< HEAD
	public void Play(Action callback)
	{
		Run(true, callback);
	}

	public void Rewind(Action callback)
	{
		Run(false, callback);
	}

	void Run(bool play, Action callback)
	{
		int count = (motions != null) ? motions.Length : 0;
		if (count == 0) {
			if (callback != null) callback();
			return;
		}
		for (int i = 0; i < count; i++)
		{
			UIMotion motion = motions[play ? i : count - 1 - i];
			bool last = i == count - 1;
			Func<string, bool> end = name => { if (last && callback != null) callback(); return true; };
			if (play) {
				motion.onPlayEnd = end;
				motion.Play(i * interval);
			}
			else {
				motion.onRewindEnd = end;
				motion.Rewind(i * interval);
			}
		}
=======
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
>>>>>>> main
	}
}
