/*
 * Login state that, on entry, sends the init scene to its Language state.
 */
using UnityEngine;

[Version ("v4" )]
public class LoginStateSignup : LoginStateImple {
	public LoginStateSignup( PanelLogin p ) : base(p, LoginState.Signup){
	}

	public override void OnEnter () {
		base.OnEnter ();

		panel.scene.state = InitState.Language;
	}
}
