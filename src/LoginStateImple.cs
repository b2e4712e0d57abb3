/*
 * Base of the login states: each keeps the PanelLogin it works on.
 */
using UnityEngine;
using Galrarel;

[Version ("v4" )]
public class LoginStateImple : FSMBase<LoginState> {
	protected PanelLogin panel;
	public LoginStateImple( PanelLogin p, LoginState s ) : base(s) {
		panel = p;
	}
}
