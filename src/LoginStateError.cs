/*
 * Terminal login state whose entry hands the init scene straight to its Quit state.
 */
using UnityEngine;

[Version ("v4" )]
public class LoginStateError : LoginStateImple {
	public LoginStateError( PanelLogin p ) : base(p, LoginState.Error){
	}

	public override void OnEnter () {
		base.OnEnter ();

		panel.scene.state = InitState.Quit;
	}
}
