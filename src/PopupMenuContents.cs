/*
 * Shows one of several bottom menus chosen by MenuContentsType and routes each button to a scene,
 * shortcut or popup. Init activates the matching menu object and plays its button motion, and an
 * unlisted type shows nothing. Each button starts its destination and then closes through
 * BottomOut, which fires onEnd before destroying the popup.
 */
using UnityEngine;
using Galrarel;

[Version("v4")]
public class PopupMenuContents : SystemPopup
{
	public GameObject battleMenu;
	public GameObject mainMenu;
	public GameObject shopMenu;
	public GameObject eventMenu;
	public GameObject eventMenu2;
	public GameObject memberMenu;

	public UIMotionInterval battleButtonMotion;
	public UIMotionInterval mainButtonMotion;
	public UIMotionInterval shopButtonMotion;
	public UIMotionInterval eventButtonMotion;
	public UIMotionInterval eventButtonMotion2;
	public UIMotionInterval memberButtonMotion;

	public System.Action onEnd;
	
	IScene scene;
	
	public static PopupMenuContents ShowPopup(MenuContentsType type)
	{
		PopupMenuContents popup = Show<PopupMenuContents>("popup menu contents", true);
		popup.Init(type);
		return popup;
	}

	private void Init(MenuContentsType type)
	{
		switch(type)
		{
		case MenuContentsType.Menu:
			OnMenuContents();
			break;
		case MenuContentsType.Battle:
			OnBattleContents();
			break;
		case MenuContentsType.Shop:
			OnShopContents();
			break;
		case MenuContentsType.Event:
			OnEventContents();
			break;
		case MenuContentsType.Member:
			OnMemberContents();
			break;
		default:
			break;
		}
	}

	void OnMenuContents()
	{
		BottomIn(mainMenu, mainButtonMotion);
	}

	void OnBattleContents()
	{
		BottomIn(battleMenu, battleButtonMotion);
	}

	void OnShopContents()
	{
		BottomIn(shopMenu, shopButtonMotion);
	}

	void OnEventContents()
	{
		// The event menu has two layouts, and reviewVer picks the second.
		if(ReefSettings.reviewVer)
			BottomIn(eventMenu2, eventButtonMotion2);
		else
			BottomIn(eventMenu, eventButtonMotion);
	}

	void OnMemberContents()
	{
		BottomIn(memberMenu, memberButtonMotion);
	}

	void BottomIn(GameObject menu, UIMotionInterval motion)
	{
		menu.SetActive(true);
		motion.Play(null);
	}

	void BottomOut()
	{
		// onEnd runs while the menu object still exists.
		if(onEnd != null)
			onEnd();

		// Time.timeScale is zeroed around Destroy and put back before returning, so callers see
		// the scale unchanged.
		float ts = Time.timeScale;
		Time.timeScale = 0;
		
		Destroy(gameObject);
		Time.timeScale = ts;
	}

	public void OnClickGachaShop()
	{
		// The tutorial is advanced and its locker released after the scene load is requested, then
		// the menu closes.
		SceneUtility.LoadScene("06 gacha", true);
		
		Reef.user.tutorialMgr.ProgressTutorial();
		Reef.user.tutorialMgr.SetActiveLocker(false);
		OnClose();
	}

	public void OnClickLoginStamp()
	{
		PopupLoginStamp.ShowPopup(Reef.user.loginStampDay, false);
		OnClose();
	}

	public void OnClickMember()
	{
		// Outside a scene with a LobbyScene manager the click does nothing and the menu stays
		// open.
		if( CanGetScene() )
		{
			Shortcut.TakeShortcut(ShortcutType.MEMBER);
			OnClose();
		}
	}

	public void OnClickParty()
	{
		PopupPartyInfo.Show( Reef.user.parties.mainParty );
		Reef.user.tutorialMgr.ProgressTutorial();
		OnClose();
	}

	public void OnClickTower()
	{
		Shortcut.TakeShortcut(ShortcutType.TOWER);
		OnClose();
	}

	public void OnClickColosseum()
	{
		SceneUtility.LoadScene(ReefScene.COLOSSEUM_LOBBY, true);
		OnClose();
	}

	// The battle menu's modes: the story map, the week and special dungeons, training.
	public void OnClickStory()
	{
		Shortcut.TakeShortcut(ShortcutType.AREA);
		OnClose();
	}

	public void OnClickWeekDungeon()
	{
		Shortcut.TakeShortcut(ShortcutType.WEEKDUNGEON);
		OnClose();
	}

	public void OnClickSpecialDungeon()
	{
		SceneUtility.LoadScene(ReefScene.SPECIAL_LOBBY, true);
		OnClose();
	}

	public void OnClickTraining()
	{
		// Opens the training popup for slot 1.
		PopupTraining.Show(Reef.user.training.GetSlot(1));
		OnClose();
	}

	public void OnClickTutorial()
	{
		Shortcut.TakeShortcut(ShortcutType.TUTORIAL);
		OnClose();
	}

	public void OnClickRelayQuest()
	{
		PopupRelayQuest.ShowPopup();
		OnClose();
	}

	public void OnClickItemPocket()
	{
		PopupItemPocket.ShowPopup();
		OnClose();
	}

	public void OnClickEventList()
	{
		PopupEventList.ShowPopup();
		OnClose();
	}

	// 현재 씬객체 가져오기
	private bool CanGetScene()
	{
		GameObject go = GameObject.Find("manager");
		if( go == null ) return false;
		
		// The found scene is kept in the scene field as a side effect.
		scene = go.GetComponent<LobbyScene>();
		if( scene == null ) return false;
		
		return true;
	}

	public void OnClose()
	{
		BottomOut();
	}

	public override bool OnEscape()
	{
		OnClose();
		return true;
	}

	public void OnUnderConstruction()
	{
		Toast.Show(GameString.GetString("under_construction"), 3);
		OnClose();
	}
}
