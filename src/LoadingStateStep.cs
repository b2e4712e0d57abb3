using System;
using System.Collections;

using Galrarel;

/// <summary>
/// One loading step: runs its work, then goes on to next, or to Error when the work set the panel's
/// error.
/// </summary>
[Version("v4")]
public class LoadingStateStep : LoadingStateImpl
{
	readonly LoadingState next;
	readonly Func<IEnumerator> work;
	bool isDone;

	public LoadingStateStep(PanelLoading p, LoadingState s, LoadingState next, Func<IEnumerator> work) : base(p, s)
	{
		this.next = next;
		this.work = work;
	}

	public override void OnEnter()
	{
		base.OnEnter();

		isDone = false;
		CoroutineRunner.Start(panel, DoWork());
	}

	public override bool OnCheck(ref LoadingState s)
	{
		if (isDone == false) {
			return false;
		}

		s = string.IsNullOrEmpty(panel.error) ? next : LoadingState.Error;
		return true;
	}

	IEnumerator DoWork()
	{
		yield return work();

		isDone = true;
	}
}
