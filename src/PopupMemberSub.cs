/*
 * Offers shortcuts to the member screen and to the main party's info, each closing this popup and
 * then firing onButton.
 */
using UnityEngine;

[Version("v4")]
public class PopupMemberSub : SystemPopup
{
	public System.Action onButton;
	IScene scene;

	public static PopupMemberSub ShowPopup()
	{
		PopupMemberSub popup = Show<PopupMemberSub>("popup member sub",true);
		popup.Init();
		return popup;
	}

	private void Init()
	{
	}

	// 현재 씬객체 가져오기
	private bool CanGetScene()
	{
		GameObject go = GameObject.Find("manager");
		if( go == null ) return false;

		scene = go.GetComponent<LobbyScene>();
		if( scene == null ) return false;

		return true;
	}

	public void OnClickMember()
	{
		// The member shortcut runs only when a manager object with a LobbyScene exists; otherwise
		// the click does nothing and the popup stays open.
		if( CanGetScene() )
		{
			Shortcut.TakeShortcut(ShortcutType.MEMBER);
			OnClose();
			if( onButton != null ) onButton();
		}
	}

	public void OnClickParty()
	{
		PopupPartyInfo.Show( Reef.user.parties.mainParty );
		OnClose();
		if( onButton != null ) onButton();
	}

	public void OnClose()
	{
		float ts = Time.timeScale;
		Time.timeScale = 0;

		Destroy(gameObject);
		Time.timeScale = ts;
	}

	public override bool OnEscape()
	{
		OnClose();
		return true;
	}
}
