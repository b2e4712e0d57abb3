/*
 * Confirms cancelling one party's expedition and sends the request. The screen is locked for the
 * whole request and released on both the error path and the success path. On success the screen
 * fades out, the popup closes, onOk runs and the screen fades back in.
 */
using System;
using System.Collections;

public class PopupExpeditionCancel : SystemPopup
{
	public Action onOk;
	Party party;

	/// <summary>
	/// The party must be assigned here before OnClickOk is used, since the request reads its idx.
	/// </summary>
	public static PopupExpeditionCancel ShowPopup(Party p)
	{
		PopupExpeditionCancel pe = SystemPopup.Show<PopupExpeditionCancel>("popup expedition cancel",false);
		pe.party = p;
		return pe;
	}

	public void OnClickOk()
	{
		// Runs on the shared coroutine runner, so it continues after this popup is destroyed
		// midway.
		Galrarel.CoroutineRunner.Start(SetExpeditionCancel(party));
	}

	IEnumerator SetExpeditionCancel(Party p)
	{
		Locker.Lock();

		yield return NetworkCheck.Check();
		SetExpeditionCancelRequest req = Reef.SetExpeditionCancel(p.idx);

		yield return req;

		if (req.isError)
		{
			yield return SessionCheck.Check(req.errorCode);
			UnityEngine.Debug.LogError(req.displayError);
			// The lock is released on the error path too, with the popup left open.
			Locker.Release();
			yield break;
		}

		// The close and onOk run while the screen is faded out, and the fade-in is started but not
		// awaited.
		yield return ReefScreen.FadeOut(null);
		OnClickClose();
		if (onOk != null)
			onOk();

		Locker.Release();

		ReefScreen.FadeIn(null);
	}

	public void OnClickClose()
	{
		Destroy(gameObject);
	}

	public override bool OnEscape()
	{
		OnClickClose();
		return true;
	}
}
