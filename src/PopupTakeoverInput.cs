/*
 * An input panel that requests the account for the entered ID and password. On success it calls
 * onOk and hides itself; on failure it shows a login-failure toast and stays open. It is shown and
 * hidden by toggling its GameObject.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.UI;
using Galrarel;

public class PopupTakeoverInput : MonoBehaviour 
{
	public InputField id;
	public InputField pw;
	public Action onOk;
	
	public void OnClickOk()
	{
		CoroutineRunner.Start(GetAccount(id.text, pw.text));
	}

	System.Collections.IEnumerator GetAccount(string id, string pw)
	{
		yield return NetworkCheck.Check();
		
		GetAccountRequest request = Reef.GetAccount(id, pw);
		yield return request;

		if(request.isError) {
			yield return SessionCheck.Check(request.errorCode);
			Toast.Show(GameString.GetString("msg_login_fail"), 3);
			yield break;
		}
		
		if(onOk != null)
		{
			onOk();
		}
		Close();
	}
	
	public void Show()
	{
		gameObject.SetActive(true);
	}
	
	public void Close()
	{
		gameObject.SetActive(false);
	}
	
	public void OnClickClose()
	{
		Close();
	}
}
