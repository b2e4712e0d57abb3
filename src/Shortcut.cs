using Galrarel;
using UnityEngine;

/// <summary>
/// Takes the player straight to a game mode from a menu, a banner or a quest: a scene load for the
/// modes with their own scene, a popup for the rest.
/// </summary>
[Version("v4")]
public static class Shortcut
{
	public static void TakeShortcut(ShortcutType type)
	{
		switch (type)
		{
		case ShortcutType.NONE:
			break;
		case ShortcutType.AREA:
			PopupWorldSelect.ShowPopup();
			break;
		case ShortcutType.BOX_OPEN:
			PopupInventory.ShowPopup();
			break;
		case ShortcutType.SPECIAL_SHOP:
			SceneUtility.LoadScene(ReefScene.SPECIAL_SHOP, true);
			break;
		case ShortcutType.WEEKDUNGEON:
			SceneUtility.LoadScene(ReefScene.WEEK_LOBBY, true);
			break;
		case ShortcutType.EXPEDITION:
			PopupExpedition.ShowPopup();
			break;
		case ShortcutType.MEMBER:
			// The roster needs the lobby scene object held by "manager".
			GameObject go = GameObject.Find("manager");
			IScene scene = (go != null) ? go.GetComponent<IScene>() : null;
			if (scene != null) PopupMembers.ShowPopup(scene);
			break;
		case ShortcutType.TOWER:
			SceneUtility.LoadScene(ReefScene.TOWER_LOBBY, true);
			break;
		case ShortcutType.GACHA:
			SceneUtility.LoadScene(ReefScene.GACHA, true);
			break;
		case ShortcutType.TUTORIAL:
			PopupTutorial.ShowPopup();
			break;
		case ShortcutType.LOGINSTAMP:
			PopupLoginStamp.ShowPopup(Reef.user.loginStampDay, false);
			break;
		case ShortcutType.TITANSHOP:
			PopupItemShop.Show(MoneyType.TITAN);
			break;
		default:
			Toast.Show(GameString.GetString("under_construction"), 3);
			break;
		}
	}

	/// <summary>
	/// A banner links to a mode by its a_type; a banner without one opens its second url, if any.
	/// The callback runs after the shortcut is taken.
	/// </summary>
	public static void TakeEventShortcut(EventInfoResponse info, System.Action callback)
	{
		if (info == null) return;

		ShortcutType type = (ShortcutType)info.linkType;
		if (type == ShortcutType.NONE) {
			if (!string.IsNullOrEmpty(info.url2)) PopupWebview.Show(info.url2);
		}
		else {
			TakeShortcut(type);
		}

		if (callback != null) callback();
	}
}
