/*
 * Checks a typed user name before passing it to onOk. Its length must lie between minLength and
 * maxLength inclusive, which is 2 to 12 by default, and Curse.IsValidName must accept it;
 * otherwise a warning alarm shows and onOk is not called. Show and Close toggle the object's
 * active state, and SetError shows a message in red.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Galrarel;

public class PopupUserName : MonoBehaviour {
	public InputField input;
	public TextMeshProUGUI msg;
	public System.Action<string> onOk;
	public int minLength = 2, maxLength = 12;

	public string userName { get { return input.text; } }


	#region button callback
	public void OnClickOk() {
		if (string.IsNullOrEmpty(userName) || userName.Length < minLength || userName.Length > maxLength) {
			SystemLayer.ShowAlarm(GameString.GetString("label_warning"), GameString.GetStringFormat("form_nname_invalid_length", minLength, maxLength));
			return;
		}

		if (!Curse.IsValidName(userName)) {
			SystemLayer.ShowAlarm(GameString.GetString("label_warning"), GameString.GetString("msg_invalid_name"));
			return;
		}

		if (onOk != null) onOk(userName);
    }
    #endregion

    #region public
    public void Show() {
        this.gameObject.SetActive(true);
    }

	public void Close() {
		this.gameObject.SetActive(false);
    }

    public void SetError(string error) {
        msg.color = Color.red;
        msg.text = error;
    }
    #endregion
}
