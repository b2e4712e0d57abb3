/*
 * Announces a player level up: Init shows the new level, how much max AP and max soulpiece grew
 * over the previous level's row, a level-specific message when one exists or a general one
 * otherwise, and the user's icon. Close raises onClose, reports the level, advances the tutorial
 * and destroys the popup.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System;
using System.Collections;

using Utility;

public class PopupPlayerLevelUp: SystemPopup {
	public TextMeshProUGUI playerLevel;
	public TextMeshProUGUI plusAp;
	public TextMeshProUGUI plusSoulpiece;
	public TextMeshProUGUI message;
    public Image userIcon;
    public System.Action onClose;

	static public PopupPlayerLevelUp ShowPopup() {
		PopupPlayerLevelUp popup = Show<PopupPlayerLevelUp>("popup player levelup", false);
		popup.Init ();
		return popup;
	}
	
	private void Init()
	{
		int lv = Reef.user.level;
		ExpData data = ExpSheet.sheet.GetItem (lv);
		// Gains are differences between consecutive rows, e.g. max_ap 50 at this level and 45 at
		// the one before shows Max+5.
		ExpData prevData = ExpSheet.sheet.GetItem (lv - 1);
		playerLevel.text = "Level " + lv;
		plusAp.text = "Max+" + (data.max_ap - prevData.max_ap);
		plusSoulpiece.text = "Max+" + (data.max_soulpiece - prevData.max_soulpiece);

		PlayerLvUpData lvup = PlayerLvUpSheet.sheet.GetItem (lv);

		if (Galrarel.GameString.HasDesc ("plvup", lv)) {
			message.text = Galrarel.GameString.GetDesc("plvup", lv);
		} else {
			message.text = Galrarel.GameString.GetString ("msg_playerlvup");
		}

		Galrarel.ImagePool.GetUserIcon (userIcon, Reef.user.uicon);
    }
    private IEnumerator _LoadIcon(Image iconImg, string bundle, string icon)
    {
        yield return Galrarel.ImagePool.LoadSprite(iconImg, bundle, icon, new Galrarel.LoaderChecker());
    }
	
	public void OnClickClose()
	{
		if(onClose != null) {
			onClose();
		}
		Reef.user.gameReporter.SetGameReport (GameReportType.PlayerLevel, Reef.user.level);
		Reef.user.tutorialMgr.ProgressTutorial ();
		Destroy(gameObject);
	}

	public override bool OnEscape() {
		OnClickClose();
		return true;
	}
}
