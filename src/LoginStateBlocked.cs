/*
 * Blocked-account login state: entry shows a warning alarm and starts a coroutine that polls each
 * frame; once the alarm's callback sets isQuit, the init scene switches to Quit.
 */
using UnityEngine;
using System.Collections;

using Galrarel;

[Version ("v4" )]
public class LoginStateBlocked : LoginStateImple {
	private bool isQuit;
	
	public LoginStateBlocked( PanelLogin p ) : base(p, LoginState.Blocked){
	}
	
	public override void OnEnter () {
		base.OnEnter ();

		SystemLayer.ShowAlarm(
			GameString.GetString("label_warning"),
			GameString.GetString("msg_warning_blocked"), delegate{
				isQuit = true;
			});

		CoroutineRunner.Start(panel, DoWork());
	}

	IEnumerator DoWork(){
		while(isQuit == false){
			yield return null;
		}

		panel.scene.state = InitState.Quit;
	}
}
