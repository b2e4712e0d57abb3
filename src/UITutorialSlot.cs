using UnityEngine;

/// <summary>
/// A step of the beginner course (type): done once the course has moved past it, lit while it
/// is the one being taught, locked before.
/// </summary>
public class UITutorialSlot : MonoBehaviour
{
	public TutorialType type;
	public GameObject doneMark;
	public GameObject currentMark;
	public GameObject lockMark;

	public void SetSlot()
	{
		var mgr = Reef.user.tutorialMgr;
		bool done = mgr.IsTutorialEnd() || (int)type < mgr.tutorial_no;
		bool current = !done && (int)type == mgr.tutorial_no;
		doneMark.SetActive(done);
		currentMark.SetActive(current);
		lockMark.SetActive(!done && !current);
	}
}
