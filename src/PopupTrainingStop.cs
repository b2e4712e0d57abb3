/*
 * Asks the player to confirm stopping a training and previews the level the character would reach.
 * With isTitan, the full exp of the training data is added; otherwise only the exp earned so far
 * is added. The level climbs while normalizedExp at that level stays at 1 or more, and reaching
 * maxLv pins the bar full. OK runs onOk, then onClose, and destroys the popup, while cancel and
 * escape run only onClose.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

[Version("v4")]
public class PopupTrainingStop : SystemPopup {
	private TrainingItem training;

	public TextMeshProUGUI getExp, level;
	public Image exp;
	public System.Action onClose, onOk;

	public static PopupTrainingStop Show(TrainingItem training, bool isTitan) {
		var popup = SystemPopup.Show<PopupTrainingStop>("popup training stop");
		popup.Init(training, isTitan);
		return popup;
	}

	public void Init(TrainingItem training, bool isTitan)
	{
		this.training = training;
		SetInfo(isTitan);
	}

	void SetInfo(bool isTitan)
	{
		var ch = training.character;
		TrainingData trainItem = training.data;

		int totalExp = (int)ch.exp;
		if(isTitan) {
			totalExp += trainItem.exp;
			getExp.text = Galrarel.GameString.GetStringFormat("form_training_exp", trainItem.exp);
		} else {
			totalExp += training.currentExp;
			getExp.text = Galrarel.GameString.GetStringFormat("form_training_exp", training.currentExp);
		}
		
		int level = ch.level;
		while (Formula.normalizedExp(ch, level, totalExp) >= 1f) ++level;
		if(level >= ch.maxLv) {
			exp.fillAmount = 1f;
			this.level.text = ch.maxLv.ToString();
		} else {
			exp.fillAmount = Formula.normalizedExp(ch, level, totalExp);
			this.level.text = level.ToString();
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
		if(onClose != null) onClose();
		Destroy(gameObject);
	}

	public void OnClickOk() {
		if(onOk != null) onOk();
		OnClickClose();
	}
}
