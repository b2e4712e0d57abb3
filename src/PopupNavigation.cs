/*
 * Shows a navigation popup of six lists, each initialized when the popup opens, and routes clicks
 * on their entries to other popups, shortcuts or the achievement reward. The relay quest list is
 * initialized only after the tutorial has ended. Closing plays the move motion backwards and
 * destroys the popup once the rewind ends.
 */
using UnityEngine;

using Utility;

public class PopupNavigation : SystemPopup {
	public UINavigationList boost;
	public UINavigationList box;
	public UINavigationList expedition;
	public UINavigationList specialshop;
	public UINavigationList relayquest;
	public UINavigationList achieve;
	public UIMotion move;

	static public PopupNavigation ShowPopup() {	
		PopupNavigation menu = Show<PopupNavigation>("popup navigation", true);
		menu.Init();
		return menu;
	}
	
	private void Init()
	{
		boost.Init ();
		box.Init ();
		expedition.Init ();
		specialshop.Init ();
		if (Reef.user.tutorialMgr.IsTutorialEnd())
		{
			relayquest.Init ();
		}
		achieve.Init ();
	}

	// The lists' entries: the boosts are used from the inventory; a box entry is its lobby slot's box; an achievement's
	// entry takes its reward.
	public void OnClickBoost()
	{
		PopupInventory.ShowPopup();
	}

	public void OnClickBox(int idx)
	{
		UIBoxSlot.ShowBox(idx);
	}

	public void OnClickExpedition()
	{
		Shortcut.TakeShortcut(ShortcutType.EXPEDITION);
	}

	public void OnClickSpecialShop()
	{
		Shortcut.TakeShortcut(ShortcutType.SPECIAL_SHOP);
	}

	public void OnClickRelayQuest()
	{
		PopupRelayQuest.ShowPopup();
	}

	public void OnClickAchieve(int achieve)
	{
		// The reward coroutine is started through Galrarel.CoroutineRunner, not this
		// MonoBehaviour's StartCoroutine.
		Galrarel.CoroutineRunner.Start(Reef.user.achieveMgr.Reward(achieve));
	}

	public void OnClose()
	{
		// Destroy runs in the rewind-end callback so the closing motion plays out first; timeScale
		// is zeroed around Destroy and then set back to the value it had.
		move.onRewindEnd = delegate(string s) {
			float ts = Time.timeScale;
			Time.timeScale = 0;
			Destroy(gameObject);
			Time.timeScale = ts;
			return true;
		};
		move.Rewind (0);
	}
	
	public override bool OnEscape() {
		OnClose();
		return true;
	}
}
