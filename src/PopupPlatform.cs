/*
 * A popup with leaderboard, achievement and close buttons; the first two go through private
 * ShowLeaderboardsUI and ShowAchivementsUI, and close or escape destroys the popup.
 */
using UnityEngine;
using UnityEngine.UI;

using Utility;


public class PopupPlatform : SystemPopup {
	static public PopupPlatform ShowPopup() {	
		PopupPlatform popup = Show<PopupPlatform>("popup platform", false);
		return popup;
	}

	public void OnClickLeaderboard() {
		ShowLeaderboardsUI();
	}

	public void OnClickAchievement() {
		ShowAchivementsUI();
	}

	private void ShowLeaderboardsUI()
	{
	}

	private void ShowAchivementsUI()
	{
	}

	public void OnClickClose()
	{
		Destroy(gameObject);
	}

	public override bool OnEscape() {
		OnClickClose();
		return true;
	}
}
