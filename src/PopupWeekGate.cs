/*
 * Gate popup for a weekly dungeon, with Party, Monster and Item tabs. Each tab toggle is paired
 * with a content panel that gets the dungeon data or monster group. Entering reads the party
 * chosen on the Party tab and rejects it if it has no members. It then saves that party to the
 * server as a normal party with set 1 and leader slot 0. Only after the server accepts does it
 * call onEnter with the dungeon's difficulty; errors clear the lock and show a toast.
 */
using System.Collections;
using Galrarel;
using TMPro;
using Stores;

[Version("v4")]
public class PopupWeekGate : SystemPopup
{
	public enum TabIndex { Party, Monster, Item }
	public UIToggle tabParty;
	public UIToggle tabMonster;
	public UIToggle tabItem;

	public TabIndex startTab;

	UIWeekContents currentContents;
	public UIWeekContents cParty;
	public UIWeekContents cMonster;
	public UIWeekContents cItem;

	/// <summary>
	/// Receives data.difficulty once the party has been saved.
	/// </summary>
	public System.Action<int> onEnter;
	WeekDungeonData data;
	WeekMonGroup monGroup;

	public static PopupWeekGate ShowPopup(WeekData wdata, WeekDungeonData data, WeekMonGroup monGroup)
	{
		var ui = Show<PopupWeekGate>("popup week gate");
		ui.Init(wdata, data, monGroup);
		return ui;
	}

	public void Init(WeekData wdata, WeekDungeonData data, WeekMonGroup monGroup)
	{
		this.data = data;
		this.monGroup = monGroup;

		InitTab(startTab);
		// Starts fully transparent, leaving the fade-in to the popup's show step.
		canvas.alpha = 0;
	}

	void InitTab(TabIndex ti)
	{
		// Sets all three toggles so that only the selected tab is on.
		tabParty.isOn = TabIndex.Party == ti;
		tabMonster.isOn = TabIndex.Monster == ti;
		tabItem.isOn = TabIndex.Item == ti;

		SetContents(ti);
	}

	public void OnSelectTab(int ti)
	{
		// The int comes from the tab control: 0 is Party, 1 is Monster, 2 is Item.
		InitTab((TabIndex)ti);
	}

	void SetContents(TabIndex ti)
	{
		cParty.SetActive(TabIndex.Party == ti);
		cMonster.SetActive(TabIndex.Monster == ti);
		cItem.SetActive(TabIndex.Item == ti);

		switch (ti)
		{
			case TabIndex.Party:
				currentContents = cParty;
				// The Party and Item panels take the dungeon data; the Monster panel takes the
				// monster group.
				currentContents.data = data;
				break;
			case TabIndex.Monster:
				currentContents = cMonster;
				currentContents.group = monGroup;
				break;
			case TabIndex.Item:
				currentContents = cItem;
				currentContents.data = data;
				break;
		}
	}

	public void OnClickEnter()
	{
		// The party is always taken from the Party panel, whichever tab is showing.
		var pidx = ((UIWeekPartyInfo)cParty).changer.partyIndex;
		var party = Reef.user.parties[pidx];
		if (party.memberCount <= 0) {
			Locker.Release();
			Toast.Show(GameString.GetString("msg_party_no_member"), 3f);
			return;
		}
		CoroutineRunner.Start(ChangeParty(() =>
		{
			if (onEnter != null) {
				onEnter(data.difficulty);
			}
		}));
	}

	IEnumerator ChangeParty(System.Action callback)
	{
		// Locks input for the whole request. Each exit path below releases the lock.
		Locker.Lock();
		var pidx = ((UIWeekPartyInfo)cParty).changer.partyIndex;
		var party = Reef.user.parties[pidx];
		// Checks the member count again, because the party can change between the click and the
		// coroutine running.
		if (party.memberCount <= 0) {
			Locker.Release();
			Toast.Show(GameString.GetString("msg_party_no_member"), 3f);
			yield break;
		}

		var p = new PartyEditor(party);
		p.set = 1;
		p.leaderIdx = 0;

		yield return NetworkCheck.Check();

		var req = Reef.SetParty(PartyType.normal,
								p.pnum,
								p.set,
								p.leaderIdx,
								p.slots[0],
								p.slots[1],
								p.slots[2],
								p.slots[3],
								p.slots[4],
								p.status);

		// Waits for the server reply before deciding whether to release the lock or report an
		// error.
		yield return req;

		if (req.isError) {
			// Lets the session check deal with the error before the lock is released and the
			// message is shown.
			yield return SessionCheck.Check(req.response.error);
			Locker.Release();
			Toast.Show(req.displayError, 3f);
			yield break;
		}
		Locker.Release();

		// Runs only after a successful save.
		if (callback != null) callback();
	}

	public void OnClickCancel()
	{
		Destroy(gameObject);
	}

	public override bool OnEscape()
	{
		OnClickCancel();
		return true;
	}
}
