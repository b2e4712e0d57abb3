using System;
using UnityEngine;

/// <summary>
/// Several motions played one after another, interval seconds apart (e.g. menu buttons coming in
/// one by one), and rewound in the reverse order. The callback runs when the last one ends.
/// </summary>
[Version("v4")]
public class UIMotionInterval : MonoBehaviour
{
	public UIMotion[] motions;
	public float interval = 0.05f;

	public void Play()
	{
		Play(null);
	}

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
	}
}
