/*
 * Shows the tutorial slot list. For a user at tutorial 0 with progress below 5, it also plays two
 * tutorial dialogs in order on the shared coroutine runner, refreshes the slots, installs a
 * tutorial locker from a Resources prefab and resets the tutorial progress. Closing or escape
 * destroys the popup and then advances the tutorial progress.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PopupTutorial : SystemPopup {
	public List<UITutorialSlot> slots;

	public static PopupTutorial ShowPopup() {
		var popup = SystemPopup.Show<PopupTutorial>("popup tutorial");
		popup.Init();
		return popup;
	}

	void Init() {
		SetAllSlot();
		if(Reef.user.tutorialMgr.tutorial_no == 0 && Reef.user.tutorialMgr.tutorial_progress < 5) {
			Galrarel.CoroutineRunner.Start(CheckStart());
		}
	}

	IEnumerator CheckStart() {
		var dr = new DialogRequest(false);
		PopupSystemDialog.ShowPopup("q_1000002_e", DialogType.tutorial, dr);
		yield return dr;

		dr = new DialogRequest(false);
		PopupSystemDialog.ShowPopup("q_1000003_s", DialogType.tutorial, dr);
		yield return dr;

		SetAllSlot();

		var pref = Resources.Load<TutorialLocker>("tutorial locker 1");
		var locker = Instantiate(pref);
		Reef.user.tutorialMgr.SetLocker(locker);
		Reef.user.tutorialMgr.ResetTutorialProgress();
	}

	public void SetAllSlot() {
		for (int i = 0, cnt = slots.Count; i < cnt; i++) {
			slots[i].SetSlot();
		}
	}

	public void OnClickClose() {
		Destroy(gameObject);
		Reef.user.tutorialMgr.ProgressTutorial();
	}

	public override bool OnEscape() {
		OnClickClose();
		return true;
	}
}
