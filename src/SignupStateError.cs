/*
 * Signup failure state; entry sends the init scene to its Quit state.
 */
using UnityEngine;

[Version ("v4" )]
public class SignupStateError : SignupStateImpl {
	public SignupStateError( PanelSignup p ) : base(p, SignupState.Error){
	}
	public override void OnEnter () {
		base.OnEnter ();

		panel.scene.state = InitState.Quit;
	}
}
