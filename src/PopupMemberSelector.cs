/*
 * Lets the player pick one owned character. InitList filters the user's characters and hands them
 * to the UI list with a sort read for the chosen save type. A click on a member confirms at once,
 * calling onClickMember and then onClose with the choice before destroying the popup; closing
 * passes null instead.
 */
using UnityEngine;
using System.Collections.Generic;

[Version("v4")]
public class PopupMemberSelector : SystemPopup
{
	MemberSortSaveType saveType;

	// 선택 셀
	Character			m_target = null;
	string				targetCharNo = string.Empty;
	public Element		targetElement {set{sort.element=value;}}
	public JobType		targetJob {set{sort.job=value;}}
	public CharacterKind	targetKind {set{sort.kind=value;}}
	public Character	target
	{
		get { return m_target; }
		// Also copies the target's charNo, which InitList excludes, and its element, job and kind
		// into the sort filter; a null target changes nothing else.
		private set
		{
			m_target = value;
			if( m_target == null )
				return;
			targetCharNo = m_target.charNo;
			targetElement = m_target.data.element;
			targetJob = m_target.data.job;
			targetKind = m_target.data.kind;
		}
	}

	MemberSort	m_sort;
	public MemberSort sort
	{
		get
		{
			if( m_sort == null ) m_sort = MemberSort.Read(saveType, false);
			return m_sort;
		}
	}
	
	// 그리드 리스트
	public UIMemberList	list;
	int minLv = 0;
	public System.Action<Character> onClose;

	// 선택 및 결과처리
	public System.Action<Character>	onClickMember;

	// 보유 캐릭 목록
	public static PopupMemberSelector ShowPopup( Party party, bool showInNormalParty = true, MemberSortSaveType type = MemberSortSaveType.NoSave)
	{
		PopupMemberSelector popup = Show<PopupMemberSelector>("popup member selector");
        // InitList takes the save type second and the flag third, unlike ShowPopup.
        popup.InitList(party,type ,showInNormalParty);
		return popup;
	}

	// 초기화
	void Awake()
	{
	}

	// 초기화 완료여부
	public override bool IsInited()
	{
		return list.loaded;
	}

	// 캐릭터 보유목록 그리드 리스트 가져오기
	public void InitList(Party party, MemberSortSaveType type, bool showInNormalParty)
	{
		// saveType is set before sort is first read, because that read caches the sort loaded for
		// this save type.
		saveType = type;
		this.list.sort = sort;

		// 파티에 편성된 캐릭터는 목록에 보여주지 않습니다.
		List<Character> characters = Reef.user.characters.GetAllCharacters();
		List<Character> list = new List<Character>();
		int count = characters.Count;
		for(int i=0; i<count; ++i)
		{
			Character character = characters[i];
			// A character is skipped if it is in the party, in a normal party when
			// showInNormalParty is false, on expedition, the current target, below minLv or
			// training.
			if( party.IsCharacterInParty(character))
				continue;
			if( !showInNormalParty && character.isJoinNormalParty )
				continue;
			if( character.isOnExpedition )
				continue;
            if (character.charNo == targetCharNo)
                continue;
            if (character.level < minLv)
                continue;
			if( character.isTraining )
				continue;

			list.Add(character);
		}

		this.list.SetList(list);
	}

	// 캐릭터 셀 선택
	public void OnClickMember( Character member )
	{
		if(member==null)
			return;

		list.selected = member;

		// 일단 누르자마자 선택하고 끄도록 함
		// 원래는 선택 후 버튼 클릭할 때 정보를 넘겨야 함
		OnClickSelect();
	}

	// 닫기
	public void OnClickClose()
	{
		// Passing null lets onClose tell a cancel from a selection.
		if(onClose != null) onClose(null);
		Destroy(this.gameObject);
	}

	// 캐릭터 선택
	public void OnClickSelect()
	{
		if(onClickMember != null) onClickMember(list.selected);
		if(onClose != null) onClose(list.selected);

		Destroy(this.gameObject);
	}

	public void OnClickSortButton()
	{
		PopupMemberSort.ShowPopup(list);
	}

	//-------------------------------------------------------------------------

	public override bool OnEscape()
	{
		OnClickClose();
		return true;
	}
}
