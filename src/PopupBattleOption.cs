using Galrarel;
using UnityEngine;

/// <summary>
/// The battle's pause menu: music and effect switches, give up (after a confirmation) and close
/// (back to the battle).
/// </summary>
[Version("v4")]
public class PopupBattleOption : SystemPopup
{
	public UIToggle tgBgm;
	public UIToggle tgSfx;

	public System.Action onGiveup;
	public System.Action onClose;

	public static PopupBattleOption ShowPopup()
	{
		PopupBattleOption popup = Show<PopupBattleOption>("popup battle option", true);
		popup.tgBgm.isOn = ReefPrefs.enableBgm;
		popup.tgSfx.isOn = ReefPrefs.enableSfx;
		return popup;
	}

	public void OnClickBgm()
	{
		ReefPrefs.enableBgm = !ReefPrefs.enableBgm;
		tgBgm.isOn = ReefPrefs.enableBgm;
	}

	public void OnClickSfx()
	{
		ReefPrefs.enableSfx = !ReefPrefs.enableSfx;
		tgSfx.isOn = ReefPrefs.enableSfx;
	}

	/// <summary>
	/// Giving up is asked first; confirmed, onGiveup runs and the menu closes.
	/// </summary>
	public void OnClickGiveup()
	{
		SystemLayer.ShowPopup(GameString.GetString("label_warning"), GameString.GetString("msg_battle_giveup"), () =>
		{
			if (onGiveup != null) onGiveup();
			Destroy(gameObject);
		});
	}

	public void OnClickClose()
	{
		if (onClose != null) onClose();
		Destroy(gameObject);
	}

	public override bool OnEscape()
	{
		OnClickClose();
		return true;
	}
}
