using UnityEngine;

using TMPro;

using Galrarel;

/// <summary>
/// The init scene's login step: with an account on this device it logs in, otherwise it sends the
/// scene to sign-up.
/// </summary>
[Version ("v4" )]
public class PanelLogin : FSMManager<LoginState> {
	public InitScene scene;
	public TextMeshProUGUI text;

	protected override void InitializeState() {
		AddState(new LoginStateEnter(this));
		AddState(new LoginStateCheck(this));
		AddState(new LoginStateLogin(this));
		AddState(new LoginStateSignup(this));
		AddState(new LoginStateComplete(this));
		AddState(new LoginStateBlocked(this));
		AddState(new LoginStateInvalidVer(this));
		AddState(new LoginStateError(this));

		state = LoginState.Enter;
	}

	void Awake(){
		InitializeState();

		state = LoginState.Check;
	}

	void FixedUpdate(){
		UpdateState( Time.deltaTime );
	}
}
