/*
 * Handles one training slot: it picks a character, previews the level that character would reach,
 * and starts or ends the training on the server. FixedUpdate runs SetPanel again on every physics
 * step. This keeps exactly one of five panels and the remaining-time text in line with the state:
 * empty with or without a picked character, finished, or running with or without the option to
 * end. The character comes from the member selector popup. Start and end requests run as
 * coroutines on the shared runner, and ending first asks for confirmation in PopupTrainingStop.
 */
using UnityEngine;
using System.Collections;
using TMPro;
using UnityEngine.UI;

[Version("v4")]
public class PopupTraining : SystemPopup {
	private TrainingItem training;

	public GameObject panelEmpty;
	public GameObject panelBeforeStart;
	public GameObject panelTrainingCannotEnd;
	public GameObject panelTraining;
	public GameObject panelEnd;
	public UICharacterSlot slot;
	public TextMeshProUGUI remainTime;
	public Image beforeExp, afterExp;
	public TextMeshProUGUI beforeLevel, afterLevel;
	public GameObject expPanel;
	public UIMotion moveSlot, expandExpPanel;
	public System.Action onClose;

	public static PopupTraining Show(TrainingItem training) {
		var popup = SystemPopup.Show<PopupTraining>("popup training");
		popup.Init(training);
		return popup;
	}

	public void Init(TrainingItem training) {
		this.training = training;
		SetPanel();
		slot.character = this.training.character;
		SetInfo(false);
		
		if (slot.character != null) {
			moveSlot.SetPlay();
			expandExpPanel.SetRewind();
		}
	}

	void FixedUpdate() {
		SetPanel();
	}

	void SetPanel() {
		panelEmpty.SetActive(false);
		panelBeforeStart.SetActive(false);
		panelTraining.SetActive(false);
		panelTrainingCannotEnd.SetActive(false);
		panelEnd.SetActive(false);

		if (training.isEmpty) {
			if (slot.character == null) {
				panelEmpty.SetActive(true);
				remainTime.text = Galrarel.GameString.GetString("msg_select_training_character");
			} else {
				panelBeforeStart.SetActive(true);
				var trainItem = TrainingSheet.sheet.GetItem(slot.character.enhance);
				remainTime.text = Galrarel.GameString.GetStringFormat("form_remain_time3", ReefUtil.GetTimeString(trainItem.time));
			}
		} else {
			if (training.isEnd) {
				panelEnd.SetActive(true);
				remainTime.text = Galrarel.GameString.GetString("label_trainning_end");
			} else {
				if (training.canEnd) {
					panelTraining.SetActive(true);
				} else {
					panelTrainingCannotEnd.SetActive(true);
				}
				remainTime.text = Galrarel.GameString.GetStringFormat("form_remain_time3", ReefUtil.GetTimeString(training.remainTime));
			}
		}
	}

	public void OnClickSlot(UISlotHandler handler) {
		if(!training.isEmpty) return;

		var popup = PopupTrainingMemberSelector.ShowPopup();
		popup.onClickMember = SelectCharacter;
	}

	/// <summary>
	/// A null choice leaves the slot unchanged. The motions play only when the slot was empty
	/// before, so swapping one picked character for another updates the numbers without replaying
	/// them.
	/// </summary>
	void SelectCharacter(Character c) {
		if (c == null) return;

		bool onMotion = slot.character == null;
		slot.character = c;
		SetInfo(onMotion);
	}

	/// <summary>
	/// Previews one full training. The exp that the training sheet grants for the character's
	/// enhance level is added to its current exp. The level then rises while normalizedExp at that
	/// level is still 1 or more. For example, starting at level 5, a value of 1.2 for level 5 and
	/// 0.4 for level 6 stops at 6 and fills the bar to 0.4. Reaching maxLv pins the bar full and
	/// shows maxLv.
	/// </summary>
	void SetInfo(bool onMotion)
	{
		var ch = slot.character;
		if(ch == null) return;

		var trainItem = TrainingSheet.sheet.GetItem(ch.enhance);
		beforeExp.fillAmount = Formula.normalizedExp(ch);
		beforeLevel.text = ch.level.ToString();

		int totalExp = (int)ch.exp + trainItem.exp;
		int level = ch.level;
		while (Formula.normalizedExp(ch, level, totalExp) >= 1f) ++level;
		if(level >= ch.maxLv) {
			afterExp.fillAmount = 1f;
			afterLevel.text = ch.maxLv.ToString();
		} else {
			afterExp.fillAmount = Formula.normalizedExp(ch, level, totalExp);
			afterLevel.text = level.ToString();
		}

		if(onMotion) {
			moveSlot.Play(0f);
			expandExpPanel.Play(0f);
		}
	}

	public override bool IsInited() {
		return true;
	}

	public override bool OnEscape() {
		OnClickClose();
		return true;
	}

	public void OnClickClose() {
		if (onClose != null) onClose();

		Destroy(gameObject);
	}

	public void OnClickStart() {
		if(slot.character == null || !training.isEmpty) return;

		Galrarel.CoroutineRunner.Start(_Start());
	}

	IEnumerator _Start() {
		yield return NetworkCheck.Check();

		SetTrainingStartRequest req = Reef.SetTrainingStart(slot.character.charNo, (int)training.idx);
		yield return req;

		if(req.isError) {
			yield return SessionCheck.Check(req.errorCode);
			Debug.LogError(req.displayError);
			yield break;
		}
	}

	/// <summary>
	/// Ending waits for confirmation, and _End runs only when the stop popup's OK is pressed. The
	/// false flag makes the stop popup preview only the exp earned so far.
	/// </summary>
	public void OnClickEnd() {
		var popup = PopupTrainingStop.Show(training, false);
		popup.onOk = () => Galrarel.CoroutineRunner.Start(_End());
	}

	/// <summary>
	/// The popup closes, which also runs onClose, only after the server accepts the end request; on
	/// an error it stays open.
	/// </summary>
	IEnumerator _End() {
		yield return NetworkCheck.Check();

		SetTrainingEndRequest req = Reef.SetTrainingEnd((int)training.idx);
		yield return req;

		if(req.isError) {
			yield return SessionCheck.Check(req.errorCode);
			Debug.LogError(req.displayError);
			yield break;
		}

		OnClickClose();
	}

	/// <summary>
	/// The titan variant passes true, so the stop popup previews the full training exp. It confirms
	/// through its own server request.
	/// </summary>
	public void OnClickTitanEnd() {
		var popup = PopupTrainingStop.Show(training, true);
		popup.onOk = () => Galrarel.CoroutineRunner.Start(_TitanEnd());
	}

	IEnumerator _TitanEnd() {
		yield return NetworkCheck.Check();

		SetTitanTrainingEndRequest req = Reef.SetTrainingTitanEnd((int)training.idx);
		yield return req;

		if(req.isError) {
			yield return SessionCheck.Check(req.errorCode);
			Debug.LogError(req.displayError);
			yield break;
		}

		OnClickClose();
	}
}
