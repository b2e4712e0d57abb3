using UnityEngine;

[Version ("v4" )]
public class LoginStateEnter : LoginStateImple {
	public LoginStateEnter( PanelLogin p ) : base(p, LoginState.Enter){
	}
	/// <summary>
	/// Clears the message until the login step writes its own.
	/// </summary>
	public override void OnEnter () {
		base.OnEnter ();

		panel.text.text = string.Empty;
	}
}
