/*
 * The game settings menu: it opens legal pages, the FAQ and the support form in a web view, asks
 * before repatching, and deletes the account. The support form is filled from CSInfo once its page
 * finishes loading. Coupons show an under-construction alarm.
 */
using System;
using System.Collections;

using System.Collections.Generic;
using Galrarel;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

[Version("v4")]
public class PopupGameSetting : SystemPopup
{
    public static PopupGameSetting ShowPopup()
    {
        PopupGameSetting popup = Show<PopupGameSetting>("popup game setting");
        return popup;
    }

    public void OnClickTerms()
    {
        var subpopup = PopupWebview.Show("http://s.game.example/web/legal/rules.html");
	}

	public void OnClickPersonalInfo()
    {
        var subpopup = PopupWebview.Show("http://s.game.example/web/legal/policy.html");
	}

	public void OnClickPaymentLaw()
    {
        var subpopup = PopupWebview.Show("http://s.game.example/web/legal/settlement.html");
	}

	public void OnClickCommerceLaw()
    {
        var subpopup = PopupWebview.Show("http://s.game.example/web/legal/ebizrule.html");
	}

	/// <summary>
	/// After the support page loads, the account and device info is handed to the page's
	/// setFormVal. OnPageFinished fires on every load, so the url is checked before each hand-over.
	/// </summary>
	public void OnClickCustomer()
	{
		var subpopup = PopupWebview.Show("https://support.example/hc/ja/requests/new/");
		var webview = subpopup.webview;
		webview.OnPageFinished += (view, status, url) => 
		{
			if (url == null || !url.StartsWith("https://support.example/", StringComparison.Ordinal))
				return;
			// JsonUtility writes CSInfo's public fields, and the URL escaping keeps quotes in the
			// JSON from breaking the double-quoted argument passed to setFormVal.
			var js = new CSInfo();
			var json = JsonUtility.ToJson(js);
			json = WWW.EscapeURL(json);
			Debug.Log(json);
			var format = string.Format("setFormVal(\"{0}\") ", json);
			Debug.Log(format);
			webview.EvaluateJavaScript(format, null);

		};

	}

    public void OnFAQ()
    {
        var subpopup = PopupWebview.Show("https://support.example/hc/ja");
    }

	public void OnClickCoupon()
	{
		SystemLayer.ShowAlarm(GameString.GetString("label_warning"), GameString.GetString("under_construction"));
	}

	public void OnClickRepatch()
	{
		// The repatch flag is stored in ReefPrefs and then the app quits.
		PopupAskRepatch.ShowPopup(GameString.GetString("label_repatch"), GameString.GetString("ask_repatch"), () => 
		{
			ReefPrefs.repatch = true;
            Application.Quit();

		}, null);
	}

	public void OnClickRemoveAccount()
	{
		SystemLayer.ShowPopup(GameString.GetString("label_user_delete"), GameString.GetString("ask_user_delete"), () => 
			{
				CoroutineRunner.Start(DoUserDelete());
			});
	}

	public void OnClickClose()
	{
		Destroy(gameObject);
	}

	/// <summary>
	/// On success all PlayerPrefs are deleted and the restart scene is loaded; on error a toast
	/// shows and the settings stay open.
	/// </summary>
	private IEnumerator DoUserDelete()
	{
		yield return NetworkCheck.Check();

		var request = Reef.DisUser(DisconnectType.delete);
		
		yield return request;
		
		if (request.isError)
		{
			yield return SessionCheck.Check(request.response.error);
			Toast.Show(request.error, 3);
			yield break;
		}
		
		PlayerPrefs.DeleteAll();
		SceneUtility.LoadScene("01 restart", true);
	}

	public override bool OnEscape()
    {
        OnClickClose();
        return true;
    }
}

/// <summary>
/// Account, app and device details for the support form; its fields must stay public for
/// JsonUtility to write them. email is not set here, and phase and the purchase fields keep their
/// default values.
/// </summary>
public class CSInfo
{
	public string nickname;
	public string email;
	public string mycode;
	public string mid;
	public string version;
	public string ostype;
	public string osversion;
	public string model;
	public string deviceid;
	public string phase = "A";
	public string purchase_lastmonth = "0";
	public string purchase_nowmonth = "0";
	public string purchase_total = "0";

	public CSInfo()
	{
		var user = Reef.user;
		this.nickname = user.nname;
		this.mycode = user.account.id;
		this.mid = user.account.unum;
		this.version = Application.version;
		// ostype is always "Android" and is not read from the device.
		this.ostype = "Android";
		this.osversion = SystemInfo.operatingSystem;
		this.model = SystemInfo.deviceModel;
		this.deviceid = SystemInfo.deviceUniqueIdentifier;
	}
}
