/*
 * Shows the expedition list with its party count, level and a countdown to the next periodic
 * reset. Resets fall on 14400-second boundaries of RealTime.localSecond; Init applies a missed one
 * and FixedUpdate updates the countdown. A paid renewal is confirmed in PopupRenewExpedition,
 * checked against the user's money, sent to the server and then applied locally. Coming to the
 * foreground refreshes the view, and going to the background hides it.
 */
using System;
using System.Collections;
using TMPro;
using UnityEngine;

[Version("v4")]
public class PopupExpedition : Popup<PopupExpedition>
{
	public UIExpeditionList list;
	public TextMeshProUGUI resetTime;
	public TextMeshProUGUI partyCount;
	public TextMeshProUGUI expeditionLv;

	ClockDisplay clockDisplay = new ClockDisplay();

	public new static PopupExpedition ShowPopup()
	{
		PopupExpedition p = _Show("popup expedition",false);
		p.Init();
		return p;
	}

	void Init()
	{
		// For example, at localSecond 30000 with the last reset at 14000 the gap is 16000, so the
		// list renews, the paid renewal count returns to 0 and 28800 is saved, the boundary 30000
		// - 30000 % 14400.
		if (RealTime.localSecond - Reef.user.expedition.lastPeriodicResetTime >= 14400)
		{
			Reef.user.expedition.resetCount = 0;
			RenewExpeditions();
			Reef.user.expedition.SavePeriodicResetTime(RealTime.localSecond - RealTime.localSecond % 14400);
		}

		Refresh();
	}

	void Refresh()
	{
		list.ResetList(Reef.user.expedition.GetExpeditionsToShow());

		// Shows the available party count in larger text, followed by a slash and the lab's count
		// in smaller text.
		partyCount.text = string.Concat("<size=30>", Reef.user.expedition.ablePartyCount, "/<size=24>", Reef.user.lab.expeditionDoingCount, "</size>");
		expeditionLv.text = Reef.user.lab.expeditionLv.ToString();
	}

	public void OnClickRenewExpeditions()
	{
		PopupRenewExpedition p = PopupRenewExpedition.ShowPopup();
		p.onSuccess = StartRenewExpedition;
	}

	void StartRenewExpedition()
	{
		StartCoroutine(SetRenewExpedition());
	}

	IEnumerator SetRenewExpedition()
	{
		ExpeditionRefreshData data = ExpeditionRefreshSheet.sheet.GetItem(Reef.user.lab.expeditionLv);

		if (data == null)
			yield break;

		// The cost doubles with each paid renewal since the last periodic reset: with e_val 50 and
		// resetCount 2 it is 50 * 4 = 200.
		int money = data.e_val * (int)Mathf.Pow(2f, Reef.user.expedition.resetCount);

		if (!Reef.user.CheckMoney(data.money_type, money))
		{
			// When money is short, the shortage dialog is shown and this popup closes through its
			// callback.
			SystemLayer.ShowShortage(data.money_type, () => { OnClickClose(); }, null);
			yield break;
		}

		yield return NetworkCheck.Check();

		SetResetExpeditionListRequest req = Reef.ResetExpeditionList(data.money_type, money);

		yield return req;

		if (req.isError)
		{
			// On error nothing changes locally and the message only goes to the log.
			yield return SessionCheck.Check(req.errorCode);
			Debug.LogError(req.displayError);
			yield break;
		}

		// Incremented only after the server accepts, so the next renewal costs twice as much.
		Reef.user.expedition.resetCount++;

		RenewExpeditions();

		Toast.Show(Galrarel.GameString.GetString("msg_expedition_renew"), 3f);
	}

	void RenewExpeditions()
	{
		Galrarel.SoundControl.PlayFxs("23005", 1f);
		Reef.user.expedition.ResetExpeditions();
		list.ResetList(Reef.user.expedition.GetExpeditionsToShow());
	}

	protected override void OnCallForeground()
	{
		Galrarel.CoroutineRunner.Start(ShowIfInited());

		Refresh();
	}

	protected override void OnCallBackground()
	{
		Hide();
	}

	/// <summary>
	/// Tutorial progress is advanced on every close, including the back key.
	/// </summary>
	public void OnClickClose()
	{
		Destroy(gameObject);

		Reef.user.tutorialMgr.ProgressTutorial();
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

	void FixedUpdate()
	{
		// At localSecond 30000 the time past the boundary is 1200, so the display shows 13200
		// seconds left.
		int timeAfterReset = RealTime.localSecond % 14400;
		int timeLeft = 14400 - timeAfterReset;
		resetTime.text = clockDisplay.Set(timeLeft);
	}
}
