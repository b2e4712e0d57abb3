/*
 * Signup finished; entry moves the init scene to its Loading state.
 */
using UnityEngine;

[Version ("v4" )]
public class SignupStateComplete : SignupStateImpl {
	public SignupStateComplete( PanelSignup p ) : base(p, SignupState.Complete){
	}
	public override void OnEnter () {
		base.OnEnter ();

		panel.scene.state = InitState.Loading;
	}
}
