using UnityEngine;

[Version ("v4" )]
public class LoginStateCheck : LoginStateImple {
	public LoginStateCheck( PanelLogin p ) : base(p, LoginState.Check){
	}

	/// <summary>
	/// An account saved on this device (its id) logs in; without one the player signs up.
	/// </summary>
	public override bool OnCheck(ref LoginState s){
		if(string.IsNullOrEmpty(Reef.user.account.id)){
			s = LoginState.Signup;
		}else{
			s = LoginState.Login;
		}
		return true;
	}
}
