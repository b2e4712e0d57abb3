using System;
using System.Collections;
using UnityEngine;

using Galrarel;
using Galrarel.Network;

/// <summary>
/// One of the lobby's box slots (user.boxes, by idx): a tap shows the box's popup by its state, and the popup's button
/// sends the box's request. A waiting box starts opening on time, or opens at once for titans; one box opens at a time,
/// so while another opens only the titans' unlock is offered. An opening box opens at once for the titans of the time
/// left; an opened box gives its items.
/// </summary>
public class UIBoxSlot : MonoBehaviour
{
	public int idx;

	public void OnClickBox()
	{
		ShowBox(idx);
	}

	public static void ShowBox(int idx)
	{
		BoxItem box = Reef.user.boxes.GetBox(idx);
		if (box.isEmpty) return;
		if (box.isOpened) {
			var end = SystemPopup.Show<PopupEndBox>("popup end box");
			end.box = box;
			end.onConfirm = () => Send(() => Reef.SetOpenBoxEnd(idx));
		}
		else if (box.isOpening) {
			var open = SystemPopup.Show<PopupOpenBox>("popup open box");
			open.box = box;
			open.onUnlock = () => Send(() => Reef.SetTitanBoxStart(idx));
		}
		else if (Reef.user.boxes.busy) {
			var unlock = SystemPopup.Show<PopupUnlockBox>("popup unlock box");
			unlock.box = box;
			unlock.onUnlock = () => Send(() => Reef.SetTitanBoxStart(idx));
		}
		else {
			var wait = SystemPopup.Show<PopupWaitBox>("popup wait box");
			wait.box = box;
			wait.onOpen = () => Send(() => Reef.SetOpenBoxStart(idx));
			wait.onUnlock = () => Send(() => Reef.SetTitanBoxStart(idx));
		}
	}

	static void Send(Func<Request> send)
	{
		CoroutineRunner.Start(Sending(send));
	}

	static IEnumerator Sending(Func<Request> send)
	{
		yield return NetworkCheck.Check();
		Request req = send();
		yield return req;
		if (req.isError) {
			yield return SessionCheck.Check(req.errorCode);
			Toast.Show(req.displayError, 3f);
		}
	}
}
