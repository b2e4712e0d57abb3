/*
 * Saves one party's slot layout through party/setPartyInfo.php and copies the server's party list
 * back into the user's parties. The constructor stores the type, index, slots and status, writes
 * them as query parameters and starts the GET. OnSuccess uses the stored ptype to decide whether
 * to update user.parties, then marks parties changed and refreshes character status.
 */
using UnityEngine;
using Galrarel;
using Galrarel.Network;

[Version("v4")]
public class SetPartyRequest : LoaderRequest<SetPartyResponse> 
{
	// 파티 변경
	// v4
	private const string ver = "v4";
	// party/setPartyInfo.php
	private const string target = "party/setPartyInfo.php";
	
	private string unum;
	private string udid;
	private int pidx;	
	private PartyType ptype;
	private PartyStatus pstatus;

	private string slot_0;
	private string slot_1;
	private string slot_2;
	private string slot_3;
	private string slot_4;


	// ptype : PartyType, pidx : UserPartyInfo.p_idx, set : 대표파티여부(0/1), char_no_0 ~ char_no_5 : 장착 캐릭터 순번(0은 공란)
	public SetPartyRequest(string unum, PartyType ptype, int pidx, int set, int leaderIdx,
	                       string ucslot_0, string ucslot_1, string ucslot_2, string ucslot_3, string ucslot_4, // UserCharacters.u_num
	                       PartyStatus pstatus)
		: base(ver, target)
	{
		this.unum = unum;
		this.pidx = pidx;
		this.ptype = ptype;
		this.slot_0 = ucslot_0;
		this.slot_1 = ucslot_1;
		this.slot_2 = ucslot_2;
		this.slot_3 = ucslot_3;
		this.slot_4 = ucslot_4;
		this.pstatus = pstatus;

		string url = target.SetParam ("u_num", this.unum);
		url = url.AddParam("udid", SystemInfo.deviceUniqueIdentifier);
		// The type and status enums are sent as their integer values.
		url = url.AddParam("type", (int)this.ptype);
		url = url.AddParam("p_idx", this.pidx);
		url = url.AddParam("set", set);
		url = url.AddParam("leader_idx", leaderIdx);
		url = url.AddParam("char_no_0", this.slot_0);
		url = url.AddParam("char_no_1", this.slot_1);
		url = url.AddParam("char_no_2", this.slot_2);
		url = url.AddParam("char_no_3", this.slot_3);
		url = url.AddParam("char_no_4", this.slot_4);
		// Only five slots are passed in, so the sixth slot is always sent as "0", which the
		// constructor comment describes as empty.
		url = url.AddParam("char_no_5", "0");
		url = url.AddParam("status", (int)this.pstatus);

		NetworkManager.GET (this, url, ver);
	}
	
	override protected void OnSuccess ()
	{
		base.OnSuccess ();
		User user = Reef.user;

		// Entries are applied only for normal parties; other types still set Party.changed and
		// refresh character status below.
		if(this.ptype == PartyType.normal)
		{
			int count = response.list.Count;
			for(int i = 0; i < count; i++)
			{
				PartyResponse data = response.list[i];
				int idx = data.p_idx;
				// p_idx from the reply indexes user.parties directly, so it must name an existing
				// party.
				Party party = user.parties[idx];
				party.isMain = (data.set > 0);

				// If several entries have set > 0, main_idx ends up on the last of them.
				if(party.isMain)
				{
					user.parties.main_idx = idx;
				}

				// Each slot's char_no is looked up in user.characters and assigned by position, 0
				// to 4.
				Character chara;
				chara = user.characters[data.char_no_0];
				party.SetMember(0, chara);
				chara = user.characters[data.char_no_1];
				party.SetMember(1, chara);
				chara = user.characters[data.char_no_2];
				party.SetMember(2, chara);
				chara = user.characters[data.char_no_3];
				party.SetMember(3, chara);
				chara = user.characters[data.char_no_4];
				party.SetMember(4, chara);

				party.status = data.status;
			}
		}

		Party.changed = true;
		user.characters.UpdateCharacterStatus();
	}
	
	public override string displayError
	{
		get
		{
			string str = base.displayError;
			if(!string.IsNullOrEmpty(str))
			{
				return str;
			}
			return GameString.GetStringFormat("err_setparty", response.error);
		}
	}
}
