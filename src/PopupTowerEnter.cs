/*
 * Shows a party summary before entering a tower. Show creates the popup, and Init stores the tower
 * and party, then fills the party slots, the average skill level, level and rank, the team power
 * and the tower's penalty from the penalty sheet. The popup counts as ready only once every party
 * slot reports loaded. Pressing enter with an empty party releases the lock and shows a toast.
 * Otherwise the caller's onEnter runs, and this popup does not close itself.
 */
using UnityEngine;
using TMPro;

[Version("v4")]
public class PopupTowerEnter : Popup<PopupTowerEnter> {
	Tower info;
	Party party;

	public UIParty uiParty;
	public UIPenaltyInfo penalty;
	public TextMeshProUGUI avgSkillLv, avgLv;
	public UIStar avgRank;
	public TextMeshProUGUI teamPower;
	public System.Action onEnter;

	public static PopupTowerEnter Show(Tower info, Party party) {
		var popup = _Show("popup tower enter");
		popup.Init(info, party);
		return popup;
	}

	public void Init(Tower info, Party party) {
		this.info = info;
		this.party = party;

		uiParty.SetParty(this.party, PenaltySheet.sheet.GetItem(info.data.penalty_no));
		SetInfo();
		SetPenalty();
	}

	void SetPenalty() {
		var item = PenaltySheet.sheet.GetItem(info.data.penalty_no);
		this.penalty.UpdatePenalty(item);
	}

	void SetInfo() {
		avgSkillLv.text = $"{party.GetAvgSkillLv():N1}";
		avgLv.text = $"{party.GetAvgLv():N1}";
		avgRank.val = party.GetAvgRankOrder();
		// The "#,#" format groups thousands, so 12345 shows as 12,345, and a power of zero shows
		// as an empty string.
		teamPower.text = $"{party.GetPower():#,#}";
	}

	public override bool IsInited() {
		foreach(UIPartyMemberSlot2 slot in uiParty.slots) {
			if (!slot.loaded) return false;
		}
		return true;
	}

	public override bool OnEscape() {
		OnClickClose();
		return true;
	}

	public void OnClickEnter() {
		if (party.memberCount <= 0) {
			Locker.Release();
			Toast.Show( Galrarel.GameString.GetString("msg_party_no_member"), 3f);
			return;
		}

		if (onEnter != null) onEnter();
	}

	public void OnClickClose() {
		Destroy(gameObject);
	}
}
