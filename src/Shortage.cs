/*
 * System popup that reports a shortage of AP, gold or titan currency. OK opens the item shop for
 * that currency; either choice runs its callback before the popup is destroyed.
 */
using Galrarel;
using UnityEngine;
using TMPro;

public class Shortage : SystemPopup
{
	public TextMeshProUGUI title;
	public TextMeshProUGUI detail;
	public MoneyIcon icon;

	public System.Action cbOk;
	public System.Action cbCancel;

	bool activated;

	public void Init(MoneyType type)
	{
		SoundControl.PlayFxs("23004", 1f);

		activated = true;

		title.text = GameString.GetStringFormat("form_shortage", ReefUtil.GetMoneyString(type));

		icon.type = type;
		// Only the three listed currencies set a detail message; any other type keeps the prefab's
		// text.
		switch (type) {
			case MoneyType.AP:
				detail.text = GameString.GetString("message_shortage_ap");
				break;
			case MoneyType.GOLD:
				detail.text = GameString.GetString("message_shortage_gold");
				break;
			case MoneyType.TITAN:
				detail.text = GameString.GetString("message_shortage_tp");
				break;
		}
	}

	void OnDestroy()
	{
		// Stops any scale or fade tween still running on this object, such as the fade-out started
		// by a closing Destroy.
		LeanTween.cancel(gameObject);
	}

	public void OnClickOk()
	{
		// The shop opens for the same currency the icon shows, before the OK callback runs.
		PopupItemShop.Show(icon.type);
		if (cbOk != null) cbOk();
		Destroy(gameObject);
	}

	public void OnClickCancel()
	{
		if (cbCancel != null) cbCancel();
		Destroy(gameObject);
	}

	public override bool OnEscape()
	{
		OnClickCancel();
		return true;
	}
}
