/*
 * Login state that asks the server for the current user and routes to the next login state.
 * OnEnter shows the login message and starts DoWork on the panel. DoWork writes its outcome into
 * status, and OnCheck, polled by the state machine, maps each status other than Wait to a target
 * state.
 */
using UnityEngine;
using System.Collections;

using Galrarel;

[Version ("v4" )]
public class LoginStateLogin : LoginStateImple {
	enum LoginResult {
		Wait			=  0 ,
		Success			=  1,
		NoAccount		=  2,
		Blocked			=  3,
		InvalidVer		=  4,
		Error			= -1
	}

	/// <summary>
	/// Stays Wait until DoWork finishes; while it does, OnCheck returns false and the machine
	/// remains in Login.
	/// </summary>
	LoginResult status;

	public LoginStateLogin( PanelLogin p ) : base(p, LoginState.Login){
	}

	public override void OnEnter(){
		base.OnEnter();

		panel.text.text = GameString.GetString("msg_login");
		status = LoginResult.Wait;

		CoroutineRunner.Start(panel, DoWork());
	}

	public override bool OnCheck(ref LoginState s){
		if(status == LoginResult.Success){
			s = LoginState.Complete;
			return true;
		}
		
		if(status == LoginResult.NoAccount){
			s = LoginState.Signup;
			return true;
		}

		if(status == LoginResult.Blocked){
			s = LoginState.Blocked;
			return true;
		}

		if(status == LoginResult.InvalidVer){
			s = LoginState.InvalidVer;
			return true;
		}

		if(status == LoginResult.Error){
			s = LoginState.Error;
			return true;
		}

		return false;
	}

	IEnumerator DoWork(){
		yield return NetworkCheck.Check();

		var req = Reef.GetUser();

		yield return req;

		if(req.isError){
			yield return SessionCheck.Check(req.errorCode);

			// Codes 506 and 7301 both lead to Signup, 7303 to Blocked and 505 to InvalidVer; any
			// other code becomes Error.
			if(req.response.error == "506"){
				status = LoginResult.NoAccount;
			}else if(req.response.error == "7301"){
				status = LoginResult.NoAccount;
			}else if(req.response.error == "7303"){
				status = LoginResult.Blocked;
			}else if(req.response.error == "505"){
				status = LoginResult.InvalidVer;
			}else{
				status = LoginResult.Error;
			}

			yield break;
		}

		status = LoginResult.Success;
	}
}
