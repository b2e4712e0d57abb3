/*
 * Shows one expedition mission with the party that would go on it, and lets the player fill the
 * slots, start the expedition, shorten or cancel it while it runs, and collect it when it ends.
 * ShowPopup builds the popup and Init assigns the party and then the expedition; each property
 * setter redraws its own part of the screen. The expedition's state decides which buttons, timer
 * and slot markers are shown, and FixedUpdate redraws the timer on every physics step. Server work
 * runs in coroutines that wait for NetworkCheck, send a request and, on error, run SessionCheck
 * and log. isExpeditionClear keeps the popup from closing while the end sequence plays.
 */
using System.Collections;

using System.Collections.Generic;
using Galrarel;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

[Version("v4")]
public class PopupExpeditionSetting : Popup<PopupExpeditionSetting>
{
	public TextMeshProUGUI	title;
	public UIRank			rank;
	public TextMeshProUGUI	limitRare;
	public TextMeshProUGUI	limitRank;
	public TextMeshProUGUI	limitEle;
	public TextMeshProUGUI	limitJob;
	public GameObject		limitEmpty;
	public CanvasGroup		limitGroup;
	public TextMeshProUGUI	time;
	/// <summary>
	/// Turns a time value into the text for the time label; used for both the full mission length
	/// and the remaining time.
	/// </summary>
	ClockDisplay			clockDisplay = new ClockDisplay();
	public UIExpeditionPartyMemberSlot[]	slots;
	public UIExpeditionReward				rewardInfo;
	public Button							startBtn;
	public Button							doingBtn;
	public Button							endBtn;
	public Button							cancelBtn;
	public GameObject						timeObj;
	public GameObject						clearImg;
	public GameObject						fullEffect;
	public GameObject						completeImg;
	public GameObject						clearEff;
	/// <summary>
	/// Seconds waited twice near the end of SetExpeditionEnd: once after characters get exp and
	/// once after clearEff appears.
	/// </summary>
	const float								CLEAR_WAIT_TIME = 2.0f;

	/// <summary>
	/// Slot index the player last tapped; SetSelectIdx sets it before the member selector opens,
	/// and SetMemberInParty places the picked character there.
	/// </summary>
	int										selectIdx;
	Party									m_party;
	public TextMeshProUGUI					ap;
	/// <summary>
	/// The setter is private, so outside code can only set the party through ShowPopup; Refresh
	/// assigns the same value again just to rerun SetPartyInfo.
	/// </summary>
	public Party party
	{
		get { return m_party; }
		private set 
		{ 
			m_party = value; 
			SetPartyInfo(m_party);
		}
	}

	Expedition								_expedition;
	/// <summary>
	/// Assigning a value redraws the title, rank, reward, timer, buttons and limits through
	/// SetExpedition.
	/// </summary>
	public Expedition expedition
	{
		get { return _expedition; }
		set 
		{ 
			_expedition = value; 
			SetExpedition(_expedition);
		}
	}

	public static PopupExpeditionSetting ShowPopup(Party party, Expedition expedition)
	{
		PopupExpeditionSetting popup = _Show("popup expedition setting");
		popup.Init(party, expedition);
		return popup;
	}

	/// <summary>
	/// False only while SetExpeditionEnd is running; OnClickClose, and so OnEscape too, does
	/// nothing while it is false.
	/// </summary>
	bool isExpeditionClear = true;

	//-------------------------------------------------------
	// Init

	void Init(Party party, Expedition expedition)
	{
		// The party is set first, so SetPartyInfo finds _expedition still null and skips the AP
		// label; SetButton writes that label once the expedition is set and in the OnList state.
		this.party = party;
		this.expedition = expedition;
	}

	void SetPartyInfo(Party party)
	{
		int cnt = slots.Length;
		for (int i = 0; i < cnt; i++)
		{
			slots[i].character = party[i];
		}

		if(this._expedition != null)
		{
			// The label is the mission's AP plus the party's cost, with a minus sign in front:
			// mission ap 10 and party cost 5 show "-15".
			ap.text = string.Format("-{0}", _expedition.data.ap + party.cost);
		}
	}

	void SetExpedition(Expedition expedition)
	{
		// The string key is built from the mission number, so each mission needs its own
		// "expedition_name_" entry.
		title.text = GameString.GetString("expedition_name_" + expedition.data.mission_no);
		rank.rank = (RankType)expedition.data.mission_rank;
		rewardInfo.data = expedition.data;

		SetTimeText(expedition.state);
		SetButton(expedition.state);
		SetLimitInfo(expedition.data);

		// 파견중이거나 끝난 상태일때에는 아웃 처리한다.
		if (expedition.state != ExpeditionState.OnList)
		{
			// outImage may be missing on a slot, so it is null-checked, while every slot is
			// expected to have an empty object.
			int cnt = slots.Length;
			for (int i = 0; i < cnt; i++)
			{
				slots[i].empty.SetActive(false);
				if (slots[i].outImage != null)
				{
					slots[i].outImage.SetActive(false);
				}
			}
		}
	}

	/// <summary>
	/// OnList shows the mission's full duration and Progress shows the time left; End and Reward
	/// hide the timer and show completeImg instead. Any other state leaves the objects as they
	/// were.
	/// </summary>
	void SetTimeText(ExpeditionState state)
	{
		switch (state)
		{
			case ExpeditionState.OnList:
				timeObj.SetActive(true);
				completeImg.SetActive(false);
				time.text = clockDisplay.Set(_expedition.data.time);
				break;
			case ExpeditionState.Progress:
				timeObj.SetActive(true);
				completeImg.SetActive(false);
				time.text = clockDisplay.Set(_expedition.leftTime);
				break;
			case ExpeditionState.End:
			case ExpeditionState.Reward:
				timeObj.SetActive(false);
				completeImg.SetActive(true);
				break;
		}
	}

	/// <summary>
	/// A limit of 0 hides its label; a nonzero limit gets its number written but its label is not
	/// switched back on here.
	/// </summary>
	void SetLimitInfo(ExpeditionData data)
	{
		// Stays true only if all four limits are 0; for example limit_rare 3 with the rest 0 makes
		// it false and keeps limitEmpty hidden.
		bool empty = true;
		if(data.limit_rare != 0)
		{
			limitRare.text = data.limit_rare.ToString();
			empty = false;
		}
		else
		{
			limitRare.gameObject.SetActive(false);
		}

		if(data.limit_rank != 0)
		{
			limitRank.text = data.limit_rank.ToString();
			empty = false;
		}
		else
		{
			limitRank.gameObject.SetActive(false);
		}

		if(data.limit_ele != 0)
		{
			limitEle.text = data.limit_ele.ToString();
			empty = false;
		}
		else
		{
			limitEle.gameObject.SetActive(false);
		}
		if(data.limit_job != 0)
		{
			limitJob.text = data.limit_job.ToString();
			empty = false;
		}
		else
		{
			limitJob.gameObject.SetActive(false);
		}

		if(empty && limitEmpty != null)
		{
			limitEmpty.gameObject.SetActive(true);
		}
		else
		{
			limitEmpty.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// All four buttons are hidden first, so only the ones for the current state stay visible; the
	/// Reward state shows none.
	/// </summary>
	void SetButton(ExpeditionState state)
	{
		startBtn.gameObject.SetActive(false);
		doingBtn.gameObject.SetActive(false);
		endBtn.gameObject.SetActive(false);
		cancelBtn.gameObject.SetActive(false);

		switch (state)
		{
			case ExpeditionState.OnList:
				startBtn.gameObject.SetActive(true);
				ap.text = string.Format("-{0}", _expedition.data.ap + party.cost);
				break;
			case ExpeditionState.Progress:
				doingBtn.gameObject.SetActive(true);
				cancelBtn.gameObject.SetActive(true);
				break;
			case ExpeditionState.End:
				endBtn.gameObject.SetActive(true);
				break;
		}
	}

	/// <summary>
	/// Same slot fill as SetPartyInfo, but it always writes the AP label, so it needs the
	/// expedition to be set; it runs after each member change.
	/// </summary>
	void RefreshPartySlots()
	{
		int cnt = slots.Length;
		for (int i = 0; i < cnt; i++)
		{
			slots[i].character = party[i];
		}
		ap.text = string.Format("-{0}", _expedition.data.ap + party.cost);
	}

	//-------------------------------------------------------
	// Events
	public void OnClickSlot(UISlotHandler handler)
	{
		//진열 중단 중에는 slot 터치하지 못하게 하기
		if (party.isOpen == false) return;

		// Slots can only be changed before the expedition starts.
		if (expedition.state != ExpeditionState.OnList) return;

		var slot = handler.slot as UIPartyMemberSlot;
		slot.OnClickEffect();
		// The tapped index must be stored before the selector opens, because the pick callback
		// below places the character at selectIdx.
		SetSelectIdx(slot);
		SoundControl.PlayFxs("23001", 1.0f);

		PopupMemberSelector selector;
		// During a forced tutorial the selector opens with false as its second argument, and the
		// tutorial moves on a step.
		if (Reef.user.tutorialMgr.isForce == true)
		{
			selector = PopupMemberSelector.ShowPopup(party, false, MemberSortSaveType.NoSave);
			Reef.user.tutorialMgr.ProgressTutorial();
		}
		else
		{
			selector = PopupMemberSelector.ShowPopup(party, true, MemberSortSaveType.NoSave);
		}

		// Runs for each pick. It refuses to remove the last member of the main party; a character
		// already in some party needs a confirmation first, and any other character is placed at
		// once.
		selector.onClickMember += (character) =>
		{
			// 제한보다 적을수 있다. 무조건 1명은 나와야 한다.
			if (Reef.user.parties.mainParty.IsCharacterInParty(character) 
				&& Reef.user.parties.mainParty.memberCount == 1)
			{
				// 하나 남은 캐릭터는 뺄 수 없습니다.
				SoundControl.PlayFxs("23004", 1.0f);
				Toast.Show(GameString.GetString("msg_cannot_mainpartyempty"), 3);
				return;
			}
			// After the confirmation, SetOffAllParty starts as a coroutine and SetMemberInParty
			// runs straight after, so the slot is filled without waiting for the party requests to
			// the server.
			if (character.isJoinAnyParty)
			{
				SoundControl.PlayFxs("23004", 1.0f);
				SystemLayer.ShowPopup(
					GameString.GetString("title_warning_party_off"), 
					GameString.GetString("msg_warning_party_off"),
					() => 
					{
						// off party
						StartCoroutine(SetOffAllParty(character));
						SetMemberInParty(character);
					});
			}
			else
			{
				SoundControl.PlayFxs("21007", 1.0f);
				SetMemberInParty(character);
				Reef.user.tutorialMgr.ProgressTutorial();
			}
		};
	}

	/// <summary>
	/// If the character is already in this party it is first popped from its old index, so it is
	/// not listed twice. For example, a character at index 2 picked for tapped slot 0 is removed
	/// from 2 and set at 0.
	/// </summary>
	void SetMemberInParty(Character character)
	{
		if (party.IsCharacterInParty(character))
		{
			var index = party.FindMember(character.charNo);
			party.PopMember(index);
		}
		
		party.SetMember(selectIdx, character);
		RefreshPartySlots();
	}

	/// <summary>
	/// Slots are matched by reference; if none matches, selectIdx keeps its previous value.
	/// </summary>
	void SetSelectIdx(UIPartyMemberSlot mslot)
	{
		var slots = this.slots;
		for (int i = 0; i < slots.Length; i++)
		{
			if (slots[i] != mslot) continue;
			selectIdx = i;
			break;
		}
	}

	/// <summary>
	/// Only before the start: the member at index is popped from the party and given the OFF
	/// status.
	/// </summary>
	void OnClickOutButton(int index)
	{
		if (expedition.state != ExpeditionState.OnList) return;

		SoundControl.PlayFxs("23001", 1.0f);
		var c = party.PopMember(index);
		if (c != null) c.SetStatus(CharacterStatus.OFF, true);
		RefreshPartySlots();
	}

	public void OnClickStart()
	{
		// The coroutine runs on CoroutineRunner and not on this popup, and SetExpeditionStart
		// destroys the popup when it succeeds.
		Galrarel.CoroutineRunner.Start(SetExpeditionStart());
	}

	public void OnClickDoing()
	{
		// shorten 버튼입니다.
		// 아이템을 사용하여 대기 중인 원정시간을 단축시킵니다.
		var itemData = ItemSheet.sheet.GetItemOrNullBySubtype(ItemSubType.EXPEDITION_TIMESHORT);
		// If the sheet has no time-shorten item this returns without any message; if the item
		// exists but the player has none, a toast is shown.
		if(itemData == null)
			return;

		var item = Reef.user.inventory.FindItem(itemData.no);
		if(item == null)
		{
			Toast.Show(GameString.GetString("msg_no_item"), 3);
			return;
		}

		var pp = PopupUseShortenItem.ShowPopup(item, expedition);
		// After the item is used, Refresh reloads the running expedition so the timer and buttons
		// update.
		pp.onSuccess = Refresh;
	}

	void OnUnderConstruction()
	{
		Toast.Show(GameString.GetString("under_construction"), 3);
	}

	public void OnClickEnd()
	{
		// endBtn is turned off so a second tap cannot start SetExpeditionEnd again while the first
		// one runs.
		limitGroup.alpha = 0.3f;
		endBtn.interactable = false;
		Galrarel.CoroutineRunner.Start(SetExpeditionEnd(party));
	}

	public void OnClickCancel()
	{
		var pp = PopupExpeditionCancel.ShowPopup(party);
		// On confirmation the popup is closed; MakePartyEmpty only acts in the OnList state, so
		// closing here leaves the party as it is.
		pp.onOk = () =>
		{
			OnClickClose();
			Toast.Show(GameString.GetString("msg_expedition_canceled"), 3);
		};
	}

	/// <summary>
	/// Checks run in this order: at least one member, then enough AP for the mission ap plus party
	/// cost. A shortage shows the shortage dialog, whose callback closes the popup. On a request
	/// error the error is logged and the popup stays open.
	/// </summary>
	IEnumerator SetExpeditionStart()
	{
		if (party.memberCount <= 0)
		{
			Toast.Show(GameString.GetString("msg_party_no_member"), 3);
			yield break;
		}

		if (!Reef.user.CheckMoney(MoneyType.AP, expedition.data.ap + party.cost))
		{
			SystemLayer.ShowShortage(MoneyType.AP, () => 
			{
				OnClickClose();
			}
			);

			yield break;
		}

		SoundControl.PlayFxs("21001", 1.0f);
		yield return NetworkCheck.Check();

		var req = Reef.SetExpeditionStart(
			expedition.data.mission_no, 
			party.idx, 
			party, 
			expedition.data.ap + party.cost);

		// On success the mission number goes to AddEndMissions, the tutorial advances, and the
		// popup is destroyed.
		yield return req;

		if (req.isError)
		{
			yield return SessionCheck.Check(req.errorCode);
			Debug.LogError(req.displayError);
			yield break;
		}

		Reef.user.expedition.AddEndMissions(expedition.data.mission_no);

		Reef.user.tutorialMgr.ProgressTutorial();
		Toast.Show(GameString.GetString("msg_expedition_start"), 3);
		Destroy(gameObject);
	}

	/// <summary>
	/// Checks the five regular parties (indexes 0 to 4), then the colosseum and tower parties. Each
	/// SetOffParty is awaited, so their requests go out one at a time.
	/// </summary>
	IEnumerator SetOffAllParty(Character c)
	{
		for(int i = 0; i < 5; i++)
		{
			if (Reef.user.parties[i].IsCharacterInParty(c))
			{
				yield return StartCoroutine(SetOffParty(Reef.user.parties[i], c));
			}
		}

		if(Reef.user.colosseumParty.IsCharacterInParty(c))
		{
			yield return StartCoroutine(SetOffParty(Reef.user.colosseumParty, c));
		}

		if(Reef.user.towerParty.IsCharacterInParty(c))
		{
			yield return StartCoroutine(SetOffParty(Reef.user.towerParty, c));
		}
	}

	/// <summary>
	/// Every slot holding the character, matched by charNo, is set to "0" locally, and then the
	/// whole party is sent with "0" for each empty slot. On error the local change is not undone.
	/// </summary>
	IEnumerator SetOffParty(Party p, Character c)
	{
		for (int i = 0; i < Party.MAX_MEMBER; i++)
		{
			if (p[i] == null) continue;
			if (p[i].charNo == c.charNo)
				p.SetMember(i, "0");
		}

		yield return NetworkCheck.Check();

		var req = Reef.SetParty(
			p.type,
			p.idx,
			p.isMain ? 1 : 0,
			0,
			p[0] == null ? "0" : p[0].charNo,
			p[1] == null ? "0" : p[1].charNo,
			p[2] == null ? "0" : p[2].charNo,
			p[3] == null ? "0" : p[3].charNo,
			"0",
			p.status
		);
		yield return req;

		if (req.isError)
		{
			yield return SessionCheck.Check(req.errorCode);
			Debug.LogError(req.displayError);
			yield break;
		}
	}

	/// <summary>
	/// Sends the party's current four members with the type fixed to PartyType.expedition, without
	/// changing any slot first.
	/// </summary>
	IEnumerator SetExpeditionParty(Party p)
	{
		yield return NetworkCheck.Check();

		var req = Reef.SetParty(
			PartyType.expedition,
			p.idx,
			p.isMain ? 1 : 0,
			0,
			p[0] == null ? "0" : p[0].charNo,
			p[1] == null ? "0" : p[1].charNo,
			p[2] == null ? "0" : p[2].charNo,
			p[3] == null ? "0" : p[3].charNo,
			"0",
			p.status
		);
		yield return req;

		if (req.isError)
		{
			yield return SessionCheck.Check(req.errorCode);
			Debug.LogError(req.displayError);
			yield break;
		}
	}
	/// <summary>
	/// Locker blocks input and isExpeditionClear blocks closing for the whole sequence; the error
	/// path restores both before it leaves.
	/// </summary>
	IEnumerator SetExpeditionEnd(Party p)
	{
		isExpeditionClear = false;

		Locker.Lock();
		yield return NetworkCheck.Check();

		var req = Reef.SetExpeditionEnd(p.idx);
		yield return req;

		if (req.isError)
		{
			yield return SessionCheck.Check(req.errorCode);
			Debug.LogError(req.displayError);
			Locker.Release();
			isExpeditionClear = true;
			yield break;
		}

		// 원정 종료시 게임레포트
		Reef.user.gameReporter.SetGameReport(GameReportType.Expedition, 1, null, false);

		// 원정 종료시 플레이어 경험치 추가
		List<ExpeditionResponse> e_list = req.response.e_list;
		// The response can list more than one finished mission, and each one found gives player
		// exp on its own.
		int cnt = e_list.Count;
		for (int i = 0; i < cnt; i++)
		{
			ExpeditionData data = Expedition.FindMission(e_list[i].mission_no);
			if (data != null)
			{
				// Buckets by mission length in seconds: 5400 (1.5 hours) fails 3600 but passes
				// 7200, so it gives EXPEDITION_2. Missions longer than 43200 seconds give no
				// player exp.
				if (data.time <= 3600)
				{
					Reef.user.expMgr.AddPlayerExp(PlayerExpType.EXPEDITION_1);
				}
				else if (data.time <= 3600 * 2)
				{
					Reef.user.expMgr.AddPlayerExp(PlayerExpType.EXPEDITION_2);
				}
				else if (data.time <= 3600 * 3)
				{
					Reef.user.expMgr.AddPlayerExp(PlayerExpType.EXPEDITION_3);
				}
				else if (data.time <= 3600 * 6)
				{
					Reef.user.expMgr.AddPlayerExp(PlayerExpType.EXPEDITION_6);
				}
				else if (data.time <= 3600 * 8)
				{
					Reef.user.expMgr.AddPlayerExp(PlayerExpType.EXPEDITION_8);
				}
				else if (data.time <= 3600 * 12)
				{
					Reef.user.expMgr.AddPlayerExp(PlayerExpType.EXPEDITION_12);
				}
			}
		}

		// 클리어 연출
		clearImg.SetActive(true);
		yield return new WaitForSeconds(0.5f);
		SoundControl.PlayFxs("21002", 1.0f);

		fullEffect.SetActive(true);
		yield return new WaitForSeconds(0.75f);

		cnt = slots.Length;
		for (int i = 0; i < cnt; i++)
		{
			// Each slot gets the c_exp of the expedition shown in this popup, not of each mission
			// in e_list.
			slots[i].AddExp(expedition.data.c_exp);
		}
		yield return new WaitForSeconds(CLEAR_WAIT_TIME);
		clearEff.SetActive(true);
		yield return new WaitForSeconds(CLEAR_WAIT_TIME);

		// info
		if (req.response.i_list.Count > 0)
		{
			SoundControl.PlayFxs("21005", 1.0f);
			// Locker is released while the reward popup is open so the player can close it. The
			// loop checks once per frame until onClose sets isClosed, and then locks again.
			bool isClosed = false;
			var pp = PopupItemResponseReward.ShowPopup(req.response.i_list, GameString.GetString("title_expedition_reward"), GameString.GetString("msg_expedition_reward"));
			pp.onClose = () =>
			{
				isClosed = true;
			};
			Locker.Release();
			while (isClosed == false)
			{
				yield return null;
			}
			Locker.Lock();
		}
		// The screen fades out before the popup is destroyed, and the lock is released and closing
		// allowed only after that.
		yield return ReefScreen.FadeOut();
		Destroy(gameObject);

        Locker.Release();

		isExpeditionClear = true;

		ReefScreen.FadeIn();
	}


	/// <summary>
	/// Runs only before the start: each member gets the OFF status and all four slots are cleared,
	/// so closing without starting sends the characters back.
	/// </summary>
	void MakePartyEmpty(Party p)
	{
		// 원정 파견중일때에는 유닛리스트를 날리지 않는다. 원위치 시켜준다.
		if (expedition.state != ExpeditionState.OnList) return;

		for (int i = 0; i < Party.MAX_MEMBER; i++)
		{
			if (p[i] == null) continue;
			p[i].SetStatus(CharacterStatus.OFF, true);
		}

		p.SetMember(0, "0");
		p.SetMember(1, "0");
		p.SetMember(2, "0");
		p.SetMember(3, "0");
	}

	/// <summary>
	/// Reassigning the party redraws the slots. The expedition is replaced only if a running
	/// expedition with the same number is found; otherwise the old one stays.
	/// </summary>
	void Refresh()
	{
		this.party = party;

		var e = Reef.user.expedition.GetDoingExpeditionOrNull((int)expedition.expedition_no);
		if(e != null)
		{
			this.expedition = e;
		}
	}

	//-------------------------------------------------------

	public void OnClickClose()
	{
		if (!isExpeditionClear) return;
		MakePartyEmpty(party);
		Destroy(gameObject);
	}

	public override bool IsInited()
	{
		return true;
	}

	public override bool OnEscape()
	{
		OnClickClose();
		return true;
	}

	/// <summary>
	/// The timer is redrawn on every physics step, so the time left counts down on screen.
	/// </summary>
	void FixedUpdate()
	{
		if (expedition != null)
		{
			SetTimeText(expedition.state);
		}
	}
}
