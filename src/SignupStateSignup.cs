/*
 * Name-entry signup state. Entry shows the user-name popup, resets status to Wait and hooks the
 * popup's Ok to run DoWork with the chosen name. DoWork sends the add-user request, and OnCheck
 * moves to Complete on Success.
 */
using UnityEngine;
using System.Collections;

using Galrarel;

[Version ("v4" )]
public class SignupStateSignup : SignupStateImpl {
	enum SignupResult {
		Wait			=  0,
		Success			=  1,
		Error			= -1
	}
	
	SignupResult status;
	
	public SignupStateSignup( PanelSignup p ) : base(p, SignupState.Signup){
	}
	
	public override void OnEnter(){
		base.OnEnter();

		panel.userName.Show();
		panel.userName.onOk = delegate (string nname) {
			CoroutineRunner.Start(panel, DoWork(nname));
		};

		status = SignupResult.Wait;
	}
	
	public override bool OnCheck(ref SignupState s){
		if(status == SignupResult.Success){
			s = SignupState.Complete;
			return true;
		}
		
		if(status == SignupResult.Error){
			s = SignupState.Error;
			return true;
		}
		
		return false;
	}
	
	IEnumerator DoWork( string nname ){
		yield return NetworkCheck.Check();
		
		var req = Reef.AddUser(nname);
		
		yield return req;
		
		// A failed request leaves status at Wait, so the state remains and another name can be
		// submitted; codes 7101 and 7102 show the same toast, and 505 shows the version warning.
		if(req.isError){
			yield return SessionCheck.Check(req.errorCode);
			panel.userName.SetError(req.error);

			if(req.response.error == "7101"){
				Toast.Show(GameString.GetString("msg_nickname_exist"),3);
			}else if(req.response.error == "7102"){
				Toast.Show(GameString.GetString("msg_nickname_exist"),3);
			}else if(req.response.error == "505"){
				SystemLayer.ShowAlarm(
					GameString.GetString("label_warning"),
					GameString.GetString("msg_warning_invalidver"), delegate{
					ReefUtil.MoveMarket();
				});
			}
			yield break;
		}
		
		status = SignupResult.Success;
	}
}
