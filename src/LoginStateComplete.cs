/*
 * Terminal login state that, on entry, moves the owning init scene into its Loading state.
 */
using UnityEngine;

[Version ("v4" )]
public class LoginStateComplete : LoginStateImple {
	public LoginStateComplete( PanelLogin p ) : base(p, LoginState.Complete){
	}

	public override void OnEnter () {
		base.OnEnter ();

		panel.scene.state = InitState.Loading;
	}
}
