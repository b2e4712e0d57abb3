/*
 * Confirms breaking down a rune, sharing the crack data with the reward view. OnCrack starts a
 * coroutine that checks the network, sends the crack request by rune number, and on success shows
 * a completion message, closes the popup and calls onComplete.
 */
using UnityEngine;
using System;
using Galrarel;

public class PopupRuneCrack : SystemPopup
{
	[Header("[PopupRuneCrack]")]
	public UIRuneCrackReward crack;

	public Action onComplete;

	private RuneCrackData data;

	public static PopupRuneCrack ShowPopup(RuneCrackData data)
	{
		PopupRuneCrack popup = SystemPopup.Show<PopupRuneCrack>("popup rune crack", false);
		popup.Init(data);
		return popup;
	}
	
	private void Init(RuneCrackData data)
	{
		this.crack.data = this.data = data;
	}
	
	public void OnCrack()
	{
		StartCoroutine(RuneCrack());
	}
	
	System.Collections.IEnumerator RuneCrack()
	{
		yield return NetworkCheck.Check();

		var req = Reef.SetRuneCrack(data.rune_no);
		yield return req;

		if(req.isError) {
			// On error, the session check runs before the log and close, and onComplete is
			// skipped.
			yield return SessionCheck.Check(req.errorCode);
			Debug.LogError(req.displayError);
			OnClose();
			yield break;
		}
		
		FloatingTitleMessage.Show(GameString.GetString("title_crack_rune_complete"), GameString.GetString("msg_crack_rune_complete"), 3);
		// Destroy takes effect at the end of the frame, so onComplete below still runs.
		OnClose();

		if(onComplete != null)
		{
			onComplete();
		}
	}
	
	public void OnClose()
	{
		Destroy(gameObject);
	}
	
	public override bool OnEscape ()
	{
		OnClose();
		return true;
	}
}
