/*
 * Initial signup state; entry hides the terms popup and status text without calling base.OnEnter.
 */
using UnityEngine;

[Version ("v4" )]
public class SignupStateEnter : SignupStateImpl {
	public SignupStateEnter( PanelSignup p ) : base(p, SignupState.Enter){
	}
	public override void OnEnter () {
		panel.popup.SetActive( false );
		panel.text.gameObject.SetActive(false);
	}
}
