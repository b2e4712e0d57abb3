/*
 * Keeps one static active layer whose children are the open popups. Add parents a popup under it
 * and starts its show routine, and each child change recomputes the background, the cover, the
 * main UI state and which popup is foreground. The static members do nothing, or return 0, null or
 * false, while no layer is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

[Version("v4")]
public class PopupLayer : MonoBehaviour
{
	static PopupLayer _me;

	public Image bg;
	public UICover cover;
	public GameObject loading;

	//
	// 생성
	//
	public PopupLayer()
	{ }

	//
	// 추가
	//
	public static void Add( PopupBase ui )
	{
		if( _me == null ) return;	// 메인씬이 아닌경우 팝업을 띄우지 않습니다.

		_me._Add(ui);
		ui.rt.localRotation = Quaternion.identity;
	}

	//
	// 커버
	//
	public static void SetCover( bool val )
	{
		if( _me == null ) return;

		if(val) _me._SetCover();
		else _me.cover.enabled = false;
	}

	//
	// 팝업 갯수
	//
	public static int Count
	{
		// With five children under the layer Count is 3.
		get { return ( _me ) ? _me.transform.childCount - 2 : 0; }
	}

	//
	// 레이어 트랜스폼
	//
	public static Transform layer
	{
		get { return ( _me ) ? _me.transform : null; }
	}

	//
	// Esc
	//
	public static bool OnEscape()
	{
		return ( _me ) ? _me._OnEscape() : false;
	}

	//
	// 초기화
	//
	void Awake ()
	{
		// Awake runs before OnEnable registers _me, so Count reads 0 here unless another layer is
		// registered, leaving the background hidden and the cover off.
		_SetBg();
		_SetCover();
	}

	//
	// 시작
	//
	void OnEnable()
	{
		_me = this;
	}

	//
	// 종료
	//
	void OnDisable()
	{
		_me = null;
	}

	//
	// 하위개체 변경 이벤트
	//
	void OnTransformChildrenChanged()
	{
		_SetBg();
		_SetCover();

		// 메인UI 다이렉션 제어
		if( Count > 0 )	MainUI.DisableUI(true);
		else
		{
			MainUI.EnableUI(true);
			// The new and notice checks run only when no popup remains and the system layer is
			// empty too.
			if( SystemLayer.Count == 0 ) Menu.SetCheckNew();

			if(SystemLayer.Count == 0) Menu.SetCheckNoti();
		}

		// 최상단 팝업만 포어그라운드로 설정
		int cnt = this.transform.childCount;
		for( int i = 0; i < cnt; i++ )
		{
			PopupBase popup = this.transform.GetChild(i).GetComponent<PopupBase>();
			if( popup != null ) popup.foreground = false;
		}

		if( cnt > 0 )
		{
			// The last child draws on top, so only it is marked foreground.
			PopupBase popup = this.transform.GetChild(cnt-1).GetComponent<PopupBase>();
			if( popup != null ) popup.foreground = true;
		}
	}

	//
	// 배경 처리
	//
	void _SetBg()
	{
		if( bg == null ) return;

		bg.gameObject.SetActive( Count > 0 && !Preview.isActive );
	}

	//
	// 커버 처리
	//
	void _SetCover()
	{
		cover.enabled = ( Count > 1 );
		// Index Count puts the cover just under the last child: with five children it moves to
		// index 3 and only index 4 stays above it.
		cover.transform.SetSiblingIndex(Count);
	}

	//
	// 추가
	//
	void _Add( PopupBase ui )
	{
		ui.SetParent( this.transform );
		Galrarel.CoroutineRunner.Start(this,ui.ShowIfInited());

		Menu.OffOptMenu();
	}

	//
	// Esc
	//
	bool _OnEscape()
	{
		if( Count == 0 ) return false;

		// Count+1 equals childCount-1, the last and topmost child.
		PopupBase popup = this.transform.GetChild(Count+1).gameObject.GetComponent<PopupBase>();
		if( popup == null ) return false;

		return popup.OnEscape();
	}
}
