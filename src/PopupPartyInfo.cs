/*
 * Shows and edits the player's normal parties one at a time. Assigning party reruns Init, which
 * pages to it, fills the slots, and either locks a closed party or shows power, averages, cost and
 * a 1-based index; next and previous wrap around. Member changes go to the server through SetParty
 * with a PartyEditor, and a character is set ON or OFF only when that request succeeded. Closing
 * needs a member, saves the party as main with set 1 and leader 0, raises onClose and destroys the
 * popup.
 */
using UnityEngine;
using TMPro;

using System;
using System.Collections;
using System.Collections.Generic;
using Galrarel;

[Version("v4")]
public class PopupPartyInfo: Popup<PopupPartyInfo> {
	Party m_party = null;
	public UIPartyMemberSlot[] slots;
	int selectIdx = 0;

	public System.Action onClose;

	public TextMeshProUGUI power;
	public TextMeshProUGUI avgSkillLv;
	public TextMeshProUGUI avgLv;
	public UIStar avgRank;
	public UIPage page;

	public GameObject locker;
	public GameObject desc;
	public TextMeshProUGUI ap;
	public TextMeshProUGUI partyIndex;

	#region scene
	Transform _manager = null;
	/// <summary>
	/// Found by the object name manager on first use and cached; scene reads its IScene component
	/// and is passed to the member info popup.
	/// </summary>
	public Transform manager {
		get {
			if(_manager == null) {
				_manager = GameObject.Find("manager").transform;	
			}
			return _manager;
		}
		set { _manager = value; }
	}

	IScene _scene;
	IScene scene {
		get {
			if(_scene == null && manager != null) {
				_scene = manager.GetComponent<IScene>();
			}
			return _scene;
		}
		set {
			_scene = value;
		}
	}
	#endregion

	/// <summary>
	/// closed turns escape into a no-op once a save has started; setPartyFailed is cleared by each
	/// SetParty call, set when its request errors, and read by callers right after it.
	/// </summary>
	bool closed;
	bool setPartyFailed;

	static public PopupPartyInfo Show(Party party) {
		PopupPartyInfo popup = _Show("popup party info", false);
		popup.party = party;
		return popup;
	}

	Party party {
		get {
			return m_party;
		}
		set {
			m_party = value;
			Init(m_party);
		}
	}

	void OnEnable() {
		PopupLayer.SetCover(false);
	}

	public override bool IsInited()
	{
		foreach(UICharacterSlot slot in slots) {
			if(!slot.loaded) {
				return false;
			}
		}
		return true;
	}

	private void Init(Party party) {
		if(party == null) return;
		page.SetMaxPage(Reef.user.parties.Count);
		page.SetPage(party.idx);

		LockPartyInfo(!party.isOpen);
		// Slots are filled even for a locked party, while the stats below are refreshed only for
		// open parties and otherwise keep the values last shown.
		for (int i = 0, cnt = slots.Length; i < cnt; i++) {
			slots[i].character = party[i];
		}

		if(!party.isOpen) {
			return;
		}

		power.text = string.Format("{0:#,#}", party.GetPower());
		avgSkillLv.text = string.Format("{0:N1}", party.GetAvgSkillLv());
		avgLv.text = string.Format("{0:N1}", this.party.GetAvgLv());
		avgRank.val = party.GetAvgRankOrder();
		// A positive cost shows as an AP loss, e.g. cost 5 shows -5; zero or less shows 0.
		if(party.cost > 0) {
			ap.text = string.Format("-{0}", party.cost);
		} else {
			ap.text = "0";
		}
		// idx is 0-based, so party 0 shows as 1.
		partyIndex.text = (party.idx + 1).ToString();
	}

	private void Init(Character c) {
		if( Reef.user.parties.GetPartyCharacterJoinOrNull(c) == null ) {
			party = Reef.user.parties.mainParty;
		} else {
			party = Reef.user.parties.GetPartyCharacterJoinOrNull(c);
		}
	}

	public void OnClickClose()
	{
		if(party.memberCount <= 0) {
            Toast.Show(GameString.GetString("msg_party_no_member"), 3f);
			return;
		}
		closed = true;
		// The tutorial advances right away, before the save coroutine finishes.
		StartCoroutine (SaveAndClose());
		Reef.user.tutorialMgr.ProgressTutorial ();
	}

	protected override void OnCallForeground() {
		Show();
	}

	protected override void OnCallBackground() {
		Hide();
	}
    
	private IEnumerator SaveAndClose()
	{
		yield return NetworkCheck.Check();
		// The Locker is held only while the request runs; on error the session check runs, the
		// error is logged and the popup stays open.
		Locker.Lock();

		PartyEditor editor = new PartyEditor (party);
		// The shown party is always saved as set 1 with slot 0 as leader, then made the main party
		// by its pnum.
		editor.set = 1;
		editor.leaderIdx = 0;
		SetPartyRequest req = Reef.SetParty(PartyType.normal, editor.pnum, editor.set, editor.leaderIdx, editor.slots[0], editor.slots[1], editor.slots[2], 
		                                    editor.slots[3], editor.slots[4], editor.status);
		yield return req;

		Locker.Release();
		if(req.isError) {
			yield return SessionCheck.Check(req.errorCode);
			Debug.LogError(req.displayError);
			yield break;
		}
		Reef.user.parties.SetMainParty(editor.pnum);
		if(onClose != null) {
			onClose();
		}
		Destroy(gameObject);
	}

	public void OnNextParty() {
		if(party == null) return;
		// Wraps to the first party after the last; e.g. with 3 parties, idx 2 goes to 0.
		int idx = party.idx;
		idx++;
		if(idx >= Reef.user.parties.Count) {
			idx = 0;
		}
		party = Reef.user.parties[idx];
	}
    
	public void OnPrevParty() {
		if(party == null) return;
		// Wraps to the last party before the first; e.g. with 3 parties, idx 0 goes to 2.
		int idx = party.idx;
		idx--;
		if(idx < 0) {
			idx = Reef.user.parties.Count - 1;
		}
		party = Reef.user.parties[idx];
	}

	void LockPartyInfo(bool isLock) {
		locker.SetActive(isLock);
		desc.SetActive(!isLock);
		for(int i = 0, cnt = slots.Length; i < cnt; i++) {
			slots[i].isLock = isLock;
		}
	}

	public void OnClickSlot(UISlotHandler handler)
	{
		if(!party.isOpen) {
			return;
		}

		SoundControl.PlayFxs("23001");
		UIPartyMemberSlot slot = handler.slot as UIPartyMemberSlot ;
		slot.OnClickEffect ();
		SetSelectIdx (slot);
		// The selector callback fills selectIdx, set just above from the clicked slot, and ignores
		// a null choice; the tutorial advances on opening the selector and again after each chosen
		// character.
		PopupMemberSelector popup = PopupMemberSelector.ShowPopup (party, true, MemberSortSaveType.Party);
		popup.onClickMember += delegate(Character character) {
			if(character != null) {
				SoundControl.PlayFxs("21007");
				OnChangeParty(character);
				Reef.user.tutorialMgr.ProgressTutorial();
			}
		};
		Reef.user.tutorialMgr.ProgressTutorial ();
	}

	public void OnPressSlot(UISlotHandler handler)
	{
		if(!party.isOpen) {
			return;
		}
		UIPartyMemberSlot slot = handler.slot as UIPartyMemberSlot ;
		slot.OnClickEffect ();
		PopupMemberInfo.Show (this, scene, slot.character);
	}

	private void SetSelectIdx(UIPartyMemberSlot mslot)
	{
		for (int i = 0; i < slots.Length; i++) {
			if(slots[i] == mslot) {
				selectIdx = i;
				break;
			}
		}
	}

	public void OnChangeParty(Character c) {
		CoroutineRunner.Start(_OnChangePartyMember(c));
	}
	
	/// <summary>
	/// Replacing a member takes two server calls under one Locker: any current occupant of
	/// selectIdx is released first, then the editor places the new charNo there. party = party
	/// reruns Init to redraw.
	/// </summary>
	private IEnumerator _OnChangePartyMember(Character c) {
		Locker.Lock();
		if(party[selectIdx] != null) {
			yield return _OnReleaseParty(party[selectIdx]);
		}
		
		PartyEditor editor = new PartyEditor(party);
		editor.SetMember(selectIdx, c.charNo);
		yield return SetParty(editor, editor.set);
		if(!setPartyFailed) {
			c.SetStatus(CharacterStatus.ON);
		}
		party = party;
		Locker.Release();
	}

	public void OnReleaseParty(Character c) {
		CoroutineRunner.Start(_OnReleaseParty(c));
	}
	
	/// <summary>
	/// Does nothing when the character is not in this party, which FindMember signals with a value
	/// below 0.
	/// </summary>
	private IEnumerator _OnReleaseParty(Character c) {
		string char_no = c.charNo;
		int cnt = Reef.user.parties.Count;
		int slot = party.FindMember(char_no);
		if(slot >= 0) {
			yield return _OnReleaseParty(party.idx, slot);
			if(!setPartyFailed) {
				c.SetStatus(CharacterStatus.OFF);
			}
			party = party;
		}
	}

	/// <summary>
	/// Edits the party at pnum in Reef.user.parties, which is this popup's party when called with
	/// party.idx.
	/// </summary>
	private IEnumerator _OnReleaseParty(int pnum, int slot) {
		Party party = Reef.user.parties[pnum];
		PartyEditor editor = new PartyEditor(party);
		editor.ReleaseMember(slot);
		yield return SetParty(editor, editor.set);
	}

	/// <summary>
	/// Unlike SaveAndClose, this keeps the editor's own leader and the given set.
	/// </summary>
	private IEnumerator SetParty(PartyEditor p, int set) {
		setPartyFailed = false;
		yield return NetworkCheck.Check();

		SetPartyRequest req = Reef.SetParty(PartyType.normal, p.pnum, set, p.leaderIdx, p.slots[0], p.slots[1], p.slots[2], p.slots[3], p.slots[4], p.status);
		yield return req;
		if(req.isError) {
			setPartyFailed = true;
			yield return SessionCheck.Check(req.errorCode);
			Debug.LogError(req.displayError);
			yield break;
		}
		// Reassigning party reruns Init, so the view redraws from the party object.
		party = party;
	}

	public void OnUnlockParty(int idx) {
		if(Reef.user.parties[idx].isOpen) return;
	}

	/// <summary>
	/// Empty slots are ignored; the release goes to the server without taking the Locker.
	/// </summary>
	public void OnClickOutButton(int slotIdx) {
		if(party[slotIdx] == null) {
			return;
		}
		CoroutineRunner.Start(_OnReleaseParty(party.idx, slotIdx));
	}

	public override bool OnEscape() {
		if(closed) {
			return true;
		}
		OnClickClose();
		return true;
	}

	public void OnUnderContruction() {
		Toast.Show(GameString.GetString("under_construction"), 3f);
	}

    /// <summary>
    /// Clears the saved party sort whenever the popup is disabled; the selector here uses
    /// MemberSortSaveType.Party.
    /// </summary>
    private void OnDisable()
    {
		MemberSort.DeletePartySave();
	}
}
