/*
 * Login state for a client version the server rejects: entry shows a warning alarm, a coroutine
 * waits frame by frame for its callback, then calls ReefUtil.MoveMarket and sets the init scene to
 * Quit.
 */
using UnityEngine;
using System.Collections;

using Galrarel;

[Version ("v4" )]
public class LoginStateInvalidVer : LoginStateImple {
	private bool isQuit;
	
	public LoginStateInvalidVer( PanelLogin p ) : base(p, LoginState.InvalidVer){
	}

	public override void OnEnter () {
		base.OnEnter ();

		SystemLayer.ShowAlarm(
			GameString.GetString("label_warning"),
			GameString.GetString("msg_warning_invalidver"), delegate{
				isQuit = true;
			});

		CoroutineRunner.Start(panel, DoWork());
	}

	IEnumerator DoWork(){
		while(isQuit == false){
			yield return null;
		}

		ReefUtil.MoveMarket();

		panel.scene.state = InitState.Quit;
	}
}
