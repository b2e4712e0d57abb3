using System;
using System.Collections;
using System.Collections.Generic;
using Galrarel;
using UnityEngine;

/// <summary>
/// The areas of a field (of the current mode: normal or hard). Picking an open area plays it;
/// a closed one says it is not open yet. Areas whose open limits are met are opened on the server
/// first (SetArea), as the world and field popups open theirs. Field select goes back up the story map, keeping goLobby
/// and onCancel for the next popup, as the world and field popups do.
/// </summary>
[Version("v4")]
public class PopupAreaSelect : Popup<PopupAreaSelect>
{
	public Action goLobby;
	public Action onCancel;

	Field field;
	List<Area> areas = new List<Area>();

	public static PopupAreaSelect Show(Field field)
	{
		PopupAreaSelect popup = _Show("popup area select");
		popup.Init(field);
		return popup;
	}

	void Init(Field field)
	{
		this.field = field;
		areas.Clear();
		if (field != null)
			areas = field.areas.FindAll(a => a.isHard == Reef.hardMode);
		ReefScreen.FadeIn();
		CoroutineRunner.Start(CheckAreasAndOpen());
	}

	/// <summary>
	/// One area's request after another; a refused one shows an alarm and the next goes on.
	/// </summary>
	IEnumerator CheckAreasAndOpen()
	{
		foreach (Area area in areas.FindAll(a => a.canOpen)) {
			yield return NetworkCheck.Check();
			var req = Reef.SetArea(area.world.no, area.field.no, area.no, AreaStatus.Open);
			yield return req;
			if (req.isError) {
				yield return SessionCheck.Check(req.errorCode);
				SystemLayer.ShowAlarm(GameString.GetString("label_error"), req.displayError);
			}
		}
	}

	public override bool IsInited()
	{
		return true;
	}

	/// <summary>
	/// A tap on the area at index of the list.
	/// </summary>
	public void OnSelectArea(int index)
	{
		if (index < 0 || index >= areas.Count) return;
		Area area = areas[index];
		if (area.status == AreaStatus.None) {
			Toast.Show(GameString.GetString("msg_openlimit"), 3f);
			return;
		}
		// An empty main party stops the area before its start is sent, as the other modes' entries do.
		if (Reef.user.parties.mainParty.memberCount <= 0) {
			Toast.Show(GameString.GetString("msg_party_no_member"), 3f);
			return;
		}
		// With every box slot taken, a box the area drops is lost: the warning's ok plays it all the same.
		if (Reef.user.boxes.full) {
			PopupWarningNoBoxslot.ShowPopup().onOk = () => AreaScene.Play(area);
			return;
		}
		AreaScene.Play(area);
	}

	public void OnClickFieldSelect()
	{
		if (field == null) return;
		ReefScreen.ScreenOut();
		var subpopup = PopupFieldSelect.Show(field.world);
		subpopup.goLobby = goLobby;
		subpopup.onCancel = onCancel;
		CoroutineRunner.Start(DestroyIfLoaded(subpopup));
	}

	public void OnClickClose()
	{
		Destroy(gameObject);
		ReefScreen.FadeIn();
		if (onCancel != null) onCancel();
	}

	public void OnClickGoLobby()
	{
		if (goLobby == null) {
			OnClickClose();
			return;
		}
		goLobby();
	}

	public override bool OnEscape()
	{
		OnClickClose();
		return true;
	}
}
