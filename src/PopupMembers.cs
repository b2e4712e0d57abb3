/*
 * Lists all owned characters and opens a character's detail popup on click. ShowCharacter runs
 * each time the popup is enabled, applying a sort read once for the Normal save type and clearing
 * the selection. Foreground shows it again once the list reports loaded, background hides it, and
 * destruction clears the characters' new tags.
 */
using UnityEngine;
using System.Collections;
using Galrarel;

[Version("v4")]
public class PopupMembers : Popup<PopupMembers>
{
	public UIMemberList characterList;

	public System.Action onClose;
	public IScene scene;

	MemberSort m_sort;

	public static PopupMembers ShowPopup(IScene scene)
	{
		PopupMembers popup = _Show("popup members", false);
		popup.scene = scene;
		return popup;
	}

	void OnEnable()
	{
		Init();
	}

	// 초기화 완료여부
	public override bool IsInited()
	{
		return characterList.loaded;
	}

	void Init()
	{
		ShowCharacter();
	}
	protected override void OnCallDestroy()
	{
		base.OnCallDestroy();

		Reef.user.characters.ClearNewTag();
	}

	protected override void OnCallForeground()
	{
		CoroutineRunner.Start(ShowIfInited());
	}

	protected override void OnCallBackground()
	{
		Hide();
	}

	public void OnRemoveMember()
	{
		characterList.UpdateList();
	}

	public void OnClickMember( Character member )
	{
		if( member == null ) return;
		CoroutineRunner.Start(ShowMemberInfoPopup(member));
	}

	IEnumerator ShowMemberInfoPopup( Character member )
	{
		SoundControl.PlayFxs("21007");

		yield return ReefScreen.FadeOut();

		// Passing this as caller hides the list until the detail popup closes, and onOk refreshes
		// it; the fade out and fade in frame the switch.
		PopupMemberInfo.Show(this,scene,member).onOk = () => {
			// 캐릭터 텝이었다면 정보 갱신
			ShowCharacter();
		};
				
		yield return ReefScreen.FadeIn();
	}

	void RefreshList( Party party )
	{
		characterList.selected = null;
		characterList.RefreshGrid();
	}

	public void OnClickSort()
	{
		PopupMemberSort.ShowPopup(characterList);
	}

	public void OnClickClose()
	{
		if(onClose != null) onClose();
		Destroy(gameObject);
	}

	public MemberSort memberSort
	{
		get
		{
			if( m_sort == null ) m_sort = MemberSort.Read(MemberSortSaveType.Normal);
			return m_sort;
		}
	}

	// 캐릭터 목록 보기
	public void ShowCharacter()
	{
		// 캐릭터 리스트를 갱신 합니다.
		characterList.sort = memberSort;
		characterList.SetList( CharacterKind.all );

		// 현재 선택된 캐릭터를 초기화 합니다.
		characterList.selected = null;

		// 허리케인 패치로 인해 처음에 그리드 리스트가 안 나옵니다. 메서드 추가조치
		characterList.SetActive(true);
	}

	public override bool OnEscape()
	{
		OnClickClose();
		return true;
	}

	public void ExtendCharacterInven()
	{
	}
}
