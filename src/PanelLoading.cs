using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

using Galrarel;
using Galrarel.Network;

/// <summary>
/// The init scene's loading step, after login or sign-up: the game info (InitGame), the data
/// tables, the player's own data (one request after another), then the resource pools. Any
/// failure stops the load.
/// </summary>
[Version("v4")]
public class PanelLoading : FSMManager<LoadingState>
{
	public InitScene scene;

	/// <summary>
	/// The message of the step that failed, shown by Error.
	/// </summary>
	public string error;

	protected override void InitializeState()
	{
		AddState(new LoadingStateEnter(this));
		AddState(new LoadingStateStep(this, LoadingState.Init, LoadingState.DB, LoadGame));
		AddState(new LoadingStateStep(this, LoadingState.DB, LoadingState.Data, LoadDB));
		AddState(new LoadingStateStep(this, LoadingState.Data, LoadingState.Resources, LoadUserData));
		AddState(new LoadingStateStep(this, LoadingState.Resources, LoadingState.Complete, LoadResources));
		AddState(new LoadingStateComplete(this));
		AddState(new LoadingStateError(this));

		state = LoadingState.Enter;
	}

	void Awake()
	{
		InitializeState();

		state = LoadingState.Init;
	}

	void FixedUpdate()
	{
		UpdateState(Time.deltaTime);
	}

	IEnumerator LoadGame()
	{
		yield return Send(Reef.InitGame);
	}

	/// <summary>
	/// Every data table of the game: each sheet is loaded, then initialised, before the next.
	/// </summary>
	IEnumerator LoadDB()
	{
		DBHelper helper = new DBHelper();
		yield return helper.Initialize();

		foreach (IDataBox sheet in GetSheets()) {
			yield return sheet.Load(helper);
			if (helper.isError) {
				error = helper.error;
				yield break;
			}
			sheet.Init();
		}
		// The game info came before the tables: the relay quest it names is looked up now.
		Reef.user.relayQuestMgr.relay_quest_no = Reef.user.relayQuestMgr.relay_quest_no;
	}

	static List<IDataBox> GetSheets()
	{
		var list = new List<IDataBox>();
		foreach (Type t in typeof(PanelLoading).Assembly.GetTypes()) {
			if (t.IsAbstract || typeof(IDataBox).IsAssignableFrom(t) == false) {
				continue;
			}
			PropertyInfo p = t.GetProperty("sheet", BindingFlags.Public | BindingFlags.Static);
			if (p != null) {
				list.Add((IDataBox)p.GetValue(null, null));
			}
		}
		return list;
	}

	/// <summary>
	/// Items and runes come before the heroes that wear them, heroes before their parties.
	/// </summary>
	IEnumerator LoadUserData()
	{
		yield return Send(Reef.GetInventory);
		yield return Send(Reef.GetRune);
		yield return Send(Reef.GetCharacters);
		yield return Send(() => Reef.GetParties());
		yield return Send(Reef.GetWorldRecord);
		yield return Send(Reef.GetFieldRecord);
		yield return Send(Reef.GetAreaRecord);
		yield return Send(Reef.GetBattleItem);
		yield return Send(Reef.GetBoxInfo);
		yield return Send(Reef.GetAbility);
		yield return Send(Reef.GetSoulPiece);
		yield return Send(Reef.GetTrainingInfo);
		yield return Send(Reef.GetExpeditionInfo);
		yield return Send(Reef.GetBoost);
		yield return Send(Reef.GetEventInfo);
		yield return Send(Reef.GetNoticeInfo);
	}

	/// <summary>
	/// The pools of models, effects and images, which must be ready before anything is shown from
	/// them.
	/// </summary>
	IEnumerator LoadResources()
	{
		yield return ModelPool.Prepare();
		yield return EffectPool.Prepare();
		yield return ImagePool.Prepare();
	}

	/// <summary>
	/// Sends one request and waits for it; after an earlier failure it is not sent.
	/// </summary>
	IEnumerator Send(Func<Request> send)
	{
		if (string.IsNullOrEmpty(error) == false) {
			yield break;
		}

		Request req = send();
		yield return req;

		if (req.isError) {
			yield return SessionCheck.Check(req.errorCode);
			error = req.displayError;
		}
	}
}
