/*
 * Terms state; entry shows the terms popup and closes the name popup, and exit hides the terms
 * popup again.
 */
using UnityEngine;

[Version ("v4" )]
public class SignupStateTerms : SignupStateImpl {
	public SignupStateTerms( PanelSignup p ) : base(p, SignupState.Terms){
	}
	public override void OnEnter () {
		base.OnEnter ();

		panel.popup.SetActive( true );
		panel.userName.Close();
	}
	public override void OnExit() {
		panel.popup.SetActive( false );
	}
}
