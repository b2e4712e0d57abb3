/*
 * Lists the user's characters that can start training and hands the chosen one back through
 * callbacks. ShowPopup fills the list only with characters that are in no party, not training and
 * not at max level. Tapping a member selects it at once, runs onClickMember and then onClose with
 * that member, and destroys the popup. Closing without a pick passes null to onClose only. The
 * sort settings are created on first access and are given to the list in Awake.
 */
using UnityEngine;
using System.Collections.Generic;

[Version("v4")]
public class PopupTrainingMemberSelector : SystemPopup {
	private Character m_target = null;
	private MemberSort m_sort = null;

	public UIMemberList list;
	public int minLv = 0;
	public string targetCharNo = string.Empty;
	public System.Action<Character> onClose;
	public System.Action<Character> onClickMember;

	public static PopupTrainingMemberSelector ShowPopup() {
		var popup = SystemPopup.Show<PopupTrainingMemberSelector>("popup training member selector");
		popup.InitList();
		return popup;
	}

	/// <summary>
	/// Setting a non-null target also copies its charNo and narrows the shared sort to its element,
	/// job and kind. Setting null only clears the stored target.
	/// </summary>
	public Character target
	{
		get { return m_target; }
		private set
		{
			m_target = value;
			if(m_target == null) return;

			targetCharNo = m_target.charNo;
			targetElement = m_target.data.element;
			targetJob = m_target.data.job;
			targetKind = m_target.data.kind;
		}
	}

	public MemberSort sort
	{
		get
		{
			if(m_sort == null) {
				m_sort = MemberSort.Read(MemberSortSaveType.NoSave, true);
			}
			return m_sort;
		}
	}

	public Element targetElement
	{
		set { sort.element = value;}
	}

	public JobType targetJob
	{
		set { sort.job = value; }
	}

	public CharacterKind targetKind
	{
		set { sort.kind = value; }
	}

	void Awake() {
		list.sort = sort;
	}

	public override bool IsInited() {
		return list.loaded;
	}

	public void InitList() {
		var allChar = Reef.user.characters.GetAllCharacters();
		var chs = new List<Character>();
		for (int i = 0, cnt = allChar.Count; i < cnt; i++) {
			var chr = allChar[i];
			if(chr.isJoinAnyParty) continue;
			if(chr.isTraining) continue;
			if(chr.isMaxLevel) continue;

			chs.Add(chr);
		}

		list.SetList(chs);
	}

	public void OnClickMember(Character member)
	{
		if (member == null) return;
		list.selected = member;

		OnClickSelect();
	}

	public void OnClickClose() {
		if(onClose != null) onClose(null);

		Destroy(gameObject);
	}

	public void OnClickSelect() {
		if(onClickMember != null) onClickMember(list.selected);
		if(onClose != null) onClose(list.selected);
		
		Destroy(gameObject);
	}

	public void OnClickSortButton() {
		PopupMemberSort.ShowPopup(list);
	}

	protected override void OnCallForeground() {
		PopupLayer.SetCover(false);
	}

	protected override void OnCallBackground() {
		PopupLayer.SetCover(true);
	}

	protected override void OnCallDestroy() {
		PopupLayer.SetCover(true);
	}

	public override bool OnEscape() {
		OnClickClose();
		return true;
	}
}
