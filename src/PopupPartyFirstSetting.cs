/*
 * Lets the player build a first party for colosseum or tower. Show sets the party type before the
 * party, because assigning the party runs Init, which picks the title from that type and refreshes
 * slots and stats. Clicking a slot records its index and opens a member selector. Complete needs
 * at least one member, raises onComplete and destroys the popup; close or escape loads the new
 * character checker scene instead.
 */
using UnityEngine;
using TMPro;

using System;
using Galrarel;

[Version("v4")]
public class PopupPartyFirstSetting: Popup<PopupPartyFirstSetting> {
	public UIPartyMemberSlot[] slots;
	public TextMeshProUGUI title;
	public TextMeshProUGUI power;
	public TextMeshProUGUI avgSkillLv;
	public TextMeshProUGUI avgLv;
	public UIStar avgRank;
	int selectIdx = 0;
	PartyType partyType;
	Party m_party = null;
	public System.Action onComplete;

	public Party party {
		get { return m_party; }
		private set {
			m_party = value;
			Init(m_party);
		}
	}

	static public PopupPartyFirstSetting Show(Party party, PartyType type) {
		PopupPartyFirstSetting popup = _Show("popup party first setting", false);
		popup.partyType = type;
		popup.party = party;
		return popup;
	}

	private void Init(Party party)
	{
		SetTitle ();
		RefreshSlots ();
		RefreshInfo ();
	}

	private void SetTitle()
	{
		switch (partyType) {
		case PartyType.colosseum:
			title.text = GameString.GetString ("title_first_party_colosseum");
			break;
		case PartyType.tower:
			title.text = GameString.GetString ("title_first_party_tower");
			break;
		default:
			title.text = string.Empty;
			break;
		}
	}

	public void OnClickSlot(UISlotHandler handler)
	{
		if(!party.isOpen) {
			return;
		}
		UIPartyMemberSlot slot = handler.slot as UIPartyMemberSlot ;
		slot.OnClickEffect ();
		SetSelectIdx (slot);
		PopupMemberSelector popup = PopupMemberSelector.ShowPopup (party, true, MemberSortSaveType.NoSave);
		// A character already in the party is popped from its old slot first, so choosing the
		// member of slot 2 for slot 0 takes it out of slot 2 before placing it in slot 0.
		popup.onClickMember += delegate(Character character) {
			if(party.IsCharacterInParty(character)) {
				int slotIdx = party.FindMember(character.charNo);
				party.PopMember(slotIdx);
			}
			SoundControl.PlayFxs("21007");
			party.SetMember(selectIdx, character);
            RefreshSlots();
            RefreshInfo ();
        };
	}
	
	public void OnClickOutButton(int index)
	{
        party.PopMember(index);
        RefreshSlots();
        RefreshInfo ();
	}
	
	private void SetSelectIdx(UIPartyMemberSlot mslot)
	{
		// Matches the clicked slot by reference; if it is not in slots, selectIdx keeps its
		// previous value, 0 at start.
		for (int i = 0; i < slots.Length; i++) {
			if(slots[i] == mslot) {
				selectIdx = i;
				break;
			}
		}
	}

	private void RefreshSlots() {
		for (int i = 0, cnt = slots.Length; i < cnt; i++) {
			slots[i].character = party[i];
		}
	}
	
	private void RefreshInfo() {
		// {0:#,#} groups thousands, e.g. 12345 shows as 12,345, and a power of 0 shows as an empty
		// string; N1 shows one decimal.
		power.text = string.Format("{0:#,#}", party.GetPower());
		avgSkillLv.text = string.Format("{0:N1}", party.GetAvgSkillLv());
		avgLv.text = string.Format("{0:N1}", party.GetAvgLv());
		avgRank.val = party.GetAvgRankOrder();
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

	public void OnClickComplete() {
		if(party.memberCount <= 0) {
            Toast.Show(GameString.GetString("msg_party_no_member"), 3f);
			return;
		}
		if(onComplete != null) {
			onComplete();
		}
		Destroy(gameObject);
	}

	public void OnClickClose() {
		SceneUtility.LoadScene ("02.1 new char checker");
	}
	
	public override bool OnEscape() {
		OnClickClose();
		return true;
	}
}
