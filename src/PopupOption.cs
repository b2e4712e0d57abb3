/*
 * Option menu: settings opens the game settings popup and closes this one; game over shows a
 * warning whose confirm callback quits the application, and this popup is destroyed at once
 * without waiting for the answer.
 */
using UnityEngine;
using Galrarel;

public class PopupOption : SystemPopup {

    private static System.Action ais;
    static public PopupOption ShowPopup() {	
        PopupOption popup = Show<PopupOption>("popup option", false);
        return popup;
    }

	public void OnClickSetting() {
        PopupGameSetting.ShowPopup();
        Destroy(gameObject);
    }

    public void OnClickGameOver() {
        SystemLayer.ShowPopup (GameString.GetString ("label_warning"), GameString.GetString("msg_exit_game"),
		delegate() {
			Application.Quit();
		}
        );
		Destroy (gameObject);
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
