using System.Collections;
using Galrarel;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Picks the profile icon among those the player's level has opened (icon_info: each icon needs
/// a player level) and sends it with setUserInfo. onOk runs after the server took it.
/// </summary>
[Version("v4")]
public class PopupChangeUserIcon : SystemPopup
{
	public Image selectedIcon;

	public System.Action onOk;

	int selected;
	bool busy;

	public static PopupChangeUserIcon ShowPopup()
	{
		PopupChangeUserIcon popup = Show<PopupChangeUserIcon>("popup change user icon");
		popup.Init();
		return popup;
	}

	void Init()
	{
		// Opening the list marks the icons of the current level as seen.
		ReefPrefs.userIconLevel = Reef.user.level;
		OnSelectIcon(Reef.user.uicon);
	}

	/// <summary>
	/// A tap on an icon of the list; icons not yet opened are refused with a toast.
	/// </summary>
	public void OnSelectIcon(int seq)
	{
		UserIconData data = UserIconSheet.sheet.GetItem(seq);
		if (data != null && data.plevel > Reef.user.level) {
			Toast.Show(GameString.GetStringFormat("form_open_user_icon", data.plevel), 3f);
			return;
		}
		selected = seq;
		ImagePool.GetUserIcon(selectedIcon, seq);
	}

	public void OnClickOk()
	{
		if (busy) return;
		if (selected == Reef.user.uicon) {
			OnClickClose();
			return;
		}
		CoroutineRunner.Start(SetUserIcon());
	}

	IEnumerator SetUserIcon()
	{
		busy = true;
		yield return NetworkCheck.Check();
		Locker.Lock();

		var req = Reef.SetUserIcon(selected.ToString());
		yield return req;

		Locker.Release();
		busy = false;
		if (req.isError) {
			yield return SessionCheck.Check(req.errorCode);
			SystemLayer.ShowAlarm(GameString.GetString("label_error"), req.displayError);
			yield break;
		}

		if (onOk != null) onOk();
		OnClickClose();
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
