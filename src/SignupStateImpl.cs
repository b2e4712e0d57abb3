/*
 * Base for signup states, holding the owning PanelSignup that each one drives.
 */
using UnityEngine;
using Galrarel;

[Version ("v4" )]
public class SignupStateImpl : FSMBase<SignupState> {
	protected PanelSignup panel;
	public SignupStateImpl( PanelSignup p, SignupState s ) : base(s) {
		panel = p;
	}
}
