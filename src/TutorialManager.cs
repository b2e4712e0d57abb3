using System.Collections;
using UnityEngine;

/// <summary>
/// The beginner tutorials (user.tutorialMgr). tutorial_no is the server's beginner quest number,
/// the TutorialType now being taught; tutorial_progress counts its steps. While a locker is set
/// the tutorial is forced. Reaching the taught goal (CheckTutorial) reports the quest done.
/// </summary>
public class TutorialManager
{
	int m_tutorial_no;
	TutorialLocker locker;

	public int tutorial_no
	{
		get { return m_tutorial_no; }
		set { m_tutorial_no = value; }
	}

	public int tutorial_progress { get; private set; }

	public bool IsTutorialEnd()
	{
		return m_tutorial_no < 0 || m_tutorial_no >= (int)TutorialType.None;
	}

	public bool isForce { get { return locker != null && !IsTutorialEnd(); } }

	public void SetLocker(TutorialLocker locker)
	{
		this.locker = locker;
	}

	public void SetActiveLocker(bool active)
	{
		if (locker != null) locker.gameObject.SetActive(active);
	}

	public void ResetTutorialProgress()
	{
		tutorial_progress = 0;
	}

	/// <summary>
	/// One step on while a tutorial is forced. Each step has its message (TutorialMessage); past
	/// the last one the tutorial's steps are done and it is checked as taught.
	/// </summary>
	public void ProgressTutorial()
	{
		if (!isForce) return;
		tutorial_progress++;
		if (!Galrarel.GameString.HasString("msg_tutorial_" + (m_tutorial_no + 1) + "_" + tutorial_progress))
			CheckTutorial((TutorialType)m_tutorial_no);
	}

	/// <summary>
	/// When type is the tutorial being taught, the beginner quest is reported done; the reply
	/// moves tutorial_no on, and the forced steps start again.
	/// </summary>
	public void CheckTutorial(TutorialType type)
	{
		if (type == TutorialType.None || IsTutorialEnd() || (int)type != m_tutorial_no) return;
		Galrarel.CoroutineRunner.Start(SetBeginner());
	}

	IEnumerator SetBeginner()
	{
		var req = Reef.SetBeginnerQuest();
		yield return req;
		if (req.isError) yield break;
		ResetTutorialProgress();
		if (req.response.i_list.Count > 0)
			PopupTutorialReward.ShowPopup(ItemSheet.sheet.GetItem(req.response.i_list[0].item_no));
		if (IsTutorialEnd() && locker != null)
		{
			Object.Destroy(locker.gameObject);
			locker = null;
		}
	}
}
