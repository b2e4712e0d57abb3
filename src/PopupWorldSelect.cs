/*
 * World selection popup for the popup layer. On opening, it waits for the world list to load,
 * fades the screen in, and then syncs world status with the server. Every world that can be
 * cleared is marked clear first, then every world that can be opened is opened, one at a time,
 * with each slot animating after its server reply. Choosing an open world moves on to field
 * selection and passes on the lobby and cancel callbacks. Choosing a world that can be opened
 * opens it first; any other world shows its unlock limits.
 */
using System.Collections;
using Galrarel;
using UnityEngine;
using Stores;

[Version("v4")]
public class PopupWorldSelect : Popup<PopupWorldSelect>
{
	public GameObject hardTitle;
	public GameObject normalTitle;

	public System.Action onCancel;
	public UIWorldList worlds;

	World m_current;

	public System.Action goLobby;

	public static new PopupWorldSelect ShowPopup()
	{
		// Builds the popup from the prefab, adds it to the popup layer, and starts Init without
		// waiting. IsInited reports readiness once the world list has loaded.
		var prefab = Resources.Load<PopupWorldSelect>("popup world select");
		var ui = Instantiate(prefab);
		PopupLayer.Add(ui);
		CoroutineRunner.Start(ui.Init());
		return ui;
	}

	public override bool IsInited()
	{
		return worlds.loaded;
	}

	IEnumerator Init()
	{
		var w = Reef.user.record.currentWorld;
		// Assigning through the property also marks the current world in the list.
		current = w;

		hardTitle.SetActive(Reef.hardMode);
		normalTitle.SetActive(!Reef.hardMode);

		while (!worlds.loaded) yield return null;
		ReefScreen.FadeIn();

		// Clearing runs before opening, so worlds cleared here are marked before any open checks
		// run.
		yield return CheckWorldsAndClear();
		yield return CheckWorldsAndOpen();
	}

	protected override void OnCallForeground()
	{
		base.OnCallForeground();
		PopupLayer.SetCover(false);
	}

	protected override void OnCallBackground()
	{
		base.OnCallBackground();
	}

	protected override void OnCallDestroy()
	{
		base.OnCallDestroy();
	}

	/// <summary>
	/// The setter keeps the list highlight in step with the stored world.
	/// </summary>
	public World current
	{
		get {
			return m_current;
		}
		set {
			m_current = value;
			worlds.SetCurrentWorld(value);
		}
	}

	public IEnumerator CheckWorldsAndClear()
	{
		var list = Reef.user.record.GetWorldList();
		var cnt = list.Count;
		// Stops at once when the record has no worlds.
		if (cnt == 0) yield break;

		for (int i = 0; i < cnt; ++i) { 
			if (list[i].canClear) {
				// Each request and its slot animation finish before the next world is checked.
				yield return ClearWorld(list[i]);
			}
		}
	}

	public IEnumerator CheckWorldsAndOpen()
	{
		var list = Reef.user.record.GetWorldList();
		var cnt = list.Count;
		if (cnt == 0) yield break;

		for (int i = 0; i < cnt; ++i) { 
			if (list[i].canOpen) {
				yield return OpenWorld(list[i]);
			}
		}
	}

	public void OnSelectWorld(World world)
	{
		if (world.isOpen) {
			current = world;
			// An already open world goes straight to field selection with no server call.
			ShowFieldSelect();
		}
		else if (world.canOpen) {
			CoroutineRunner.Start(SetWorld(world));
		}
		else {
			// A world that is neither open nor ready to open shows its unlock conditions.
			PopupOpenLimit.Show(world.limits);
		}
	}

	public void OnClickClose()
	{
		Destroy(gameObject);
		ReefScreen.FadeIn();
		if (onCancel != null) onCancel();
	}

#region Field
	public void ShowFieldSelect()
	{
		ReefScreen.ScreenOut();
		var ui = PopupFieldSelect.Show(current);
		// The next popup takes over the lobby and cancel callbacks, so they still run after this
		// popup is gone.
		ui.goLobby = goLobby;
		ui.onCancel = onCancel;
		// Passes the new popup to DestroyIfLoaded as a coroutine, after the screen has been
		// blanked.
		CoroutineRunner.Start(DestroyIfLoaded(ui));
	}
#endregion

#region Area
	public void ShowAreaSelect()
	{
		ReefScreen.ScreenOut();
		var ui = PopupAreaSelect.Show(Reef.user.record.currentField);
		ui.goLobby = goLobby;
		ui.onCancel = onCancel;
		CoroutineRunner.Start(DestroyIfLoaded(ui));
	}
#endregion

	IEnumerator SetWorld(World world)
	{
		yield return NetworkCheck.Check();

		var req = Reef.SetWorld(world.no, WorldStatus.Open);
		yield return req;
		if (req.isError) {
			// On failure, the session check runs, then an error alarm is shown, and the world is
			// not selected.
			yield return SessionCheck.Check(req.errorCode);
			SystemLayer.ShowAlarm(GameString.GetString("label_error"), req.displayError);
			yield break;
		}

		Toast.Show(GameString.GetStringFormat("form_open_world", world.no, world.displayName), 3f);
		// Leaves the "world opened" toast up for one second before moving on to field selection.
		yield return new WaitForSeconds(1f);

		current = world;
		ShowFieldSelect();
	}

	IEnumerator ClearWorld(World world)
	{
		yield return NetworkCheck.Check();

		var req = Reef.SetWorld(world.no, WorldStatus.Clear);
		yield return req;
		if (req.isError) {
			yield return SessionCheck.Check(req.errorCode);
			SystemLayer.ShowAlarm(GameString.GetString("label_error"), req.displayError);
			yield break;
		}

		// The server has already been updated by this point. A world with no slot in the list just
		// skips its animation.
		var slot = worlds.GetSlot(world);
		if (slot == null) yield break;

		yield return slot.SetClear();
	}

	IEnumerator OpenWorld(World world)
	{
		yield return NetworkCheck.Check();

		var req = Reef.SetWorld(world.no, WorldStatus.Open);
		yield return req;
		if (req.isError) {
			yield return SessionCheck.Check(req.errorCode);
			SystemLayer.ShowAlarm(GameString.GetString("label_error"), req.displayError);
			yield break;
		}

		var slot = worlds.GetSlot(world);
		if (slot == null) yield break;

		yield return slot.SetOpen();
	}

	public override bool OnEscape()
	{
		OnClickClose();
		return true;
	}
	
	public void OnClickGoLobby() {
		// Without a lobby callback, the button behaves like the close button.
		if (goLobby == null) {
			OnClickClose();
			return;
		}
		goLobby();
	}
}
