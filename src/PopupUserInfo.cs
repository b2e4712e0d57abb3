/*
 * Shows the player's profile: the nickname in two labels, the group name, the level, the exp bar
 * and count, and the icon. It also opens popups that change the group name or icon or issue a
 * takeover key. A static reference makes ShowPopup return the instance that is already open rather
 * than opening a second one; Init sets it and OnDestroy clears it. The popup hides while in the
 * background and shows again on return. Logging out asks for confirmation and then loads the
 * restart scene.
 */
using Galrarel;
using System;
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

[Version("v4")]
public class PopupUserInfo : Popup<PopupUserInfo> {
	static private PopupUserInfo _this = null;

	public Text nname_l, nname_r;
	public Text gname;
	public TextMeshProUGUI level;
	public TextMeshProUGUI expText;
	public Image expImage;
	public Image icon;
	public GameObject info;
	public UIImageOnEffect iconOnEffect;

	LoaderChecker checker;

	public static PopupUserInfo ShowPopup() {
		if (_this != null) return _this;
		var popup = _Show("popup user info");
		popup.Init();
		return popup;
	}

	public void Init() {
		_this = this;
		var user = Reef.user;

		nname_l.text = user.nname;
		nname_r.text = user.nname;

		gname.text = user.gname;
		if(level != null)	level.text = user.level.ToString();
		float exp = Formula.normalizedExp(user);
		expImage.fillAmount = exp;
		// The exp earned in the current level is drawn larger in a colored rich-text span. For
		// example, 1234 of 5000 shows as 1,234 / 5,000 with the first number highlighted.
		expText.text = string.Format("<color=#E6A321FF><size=36>{0:#,0}</size></color> / {1:#,0}", Formula.expInLevel(user), Formula.maxExpInLevel(user));

		GetUserIcon();
	}

	void GetUserIcon() {
		ImagePool.GetUserIcon(icon, Reef.user.uicon);
	}

	/// <summary>
	/// Flags the previous load's checker as cancelled before starting a new load with a fresh
	/// checker.
	/// </summary>
	IEnumerator _LoadIcon(Image iconImg, string bundle, string icon) {
		if (checker != null) checker.cancel = true;

		checker = new LoaderChecker();
		yield return ImagePool.LoadSprite(iconImg, bundle, icon, checker);
	}

	public void OnClickChangeGroupName() {
		var changeGname = PopupChangeGname.ShowPopup();
		changeGname.userInfo = this;
	}

	public void OnClickChangeUserIcon() {
		var changeUicon = PopupChangeUserIcon.ShowPopup();
		// After a successful icon change, the toast and the image effect play, and Init reloads
		// every profile field, including the icon.
		changeUicon.onOk = () =>
		{
			Toast.Show(GameString.GetString("msg_change_user_icon"), 3f);
			OnUserIconImageEffect();
			Init();
		};
	}

	public void OnClickLogoutGoogle() {
		SystemLayer.ShowPopup(GameString.GetString("title_alarm"), GameString.GetString("msg_logout"), () => Logout(), null);
	}

	void Logout() {
		SceneUtility.LoadScene("01 restart", true);
	}

	IEnumerator ChangeUserType(UserType type) {
		yield return NetworkCheck.Check();

		SetUserInfoRequest request = Reef.SetUserType(type);
		yield return request;

		if (request.isError) {
			yield return SessionCheck.Check(request.errorCode);
			Toast.Show(request.error, 1f);
		} else {
			Init();
		}
	}

	void OnUserIconImageEffect() {
		iconOnEffect.OnImageEffect();
	}

	public void OnClickClose() {
		Destroy(this.gameObject);
	}

	protected override void OnCallForeground() {
		Show();
	}


	protected override void OnCallBackground() {
		Hide();
	}

	public override bool OnEscape() {
		OnClickClose();
		return true;
	}

	public override bool IsInited() {
		return true;
	}

	public void OnUnderConstruction() {
		Toast.Show(GameString.GetString("under_construction"), 3f);
	}

	public void OnClickGetTempKey() {
		PopupGetTakeoverKeyWarning.ShowPopup();
	}

	public void OnClickSetAccount() {
		OnUnderConstruction();
	}

	IEnumerator SetAccount() {
		yield return NetworkCheck.Check();

		SetAccountRequest request = Reef.SetAccount(UserType.P);
		yield return request;

		if (request.isError) {
			yield return SessionCheck.Check(request.response.error);
			Toast.Show(request.error, 1f);
		} else {
			Toast.Show("SetAccount Success!!", 3f);
		}
	}

	void OnDestroy() {
		PopupUserInfo._this = null;
	}
}
