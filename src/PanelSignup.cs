/*
 * Drives the signup panel as a state machine over SignupState. Awake registers five states, loads
 * the terms texts and jumps to Signup, and FixedUpdate advances the machine. The takeover popup's
 * Ok resets the login panel to Check before switching the init scene to Login, and SetOkButtonOn
 * gates the terms Ok button on both consent toggles.
 */
using UnityEngine;
using UnityEngine.UI;

using TMPro;

using Galrarel;

[Version ("v4" )]
public class PanelSignup : FSMManager<SignupState> {
	public InitScene scene;
	public GameObject popup;
	public Button termOkButton;
	public UIToggle termCheck;
	public UIToggle pInfoCheck;
	public PopupUserName userName;
	public TextMeshProUGUI text;
	public TextMeshProUGUI termsText;
	public TextMeshProUGUI personalText;
	public PopupTakeoverInput takeover;
	
	protected override void InitializeState() {
		AddState(new SignupStateEnter(this));
		AddState(new SignupStateTerms(this));
		AddState(new SignupStateSignup(this));
		AddState(new SignupStateComplete(this));
		AddState(new SignupStateError(this));
		
		state = SignupState.Enter;
	}
	
	void Awake(){
		InitializeState();
		ReadText();
		
		state = SignupState.Signup;
	}
	
	void FixedUpdate(){
		UpdateState( Time.deltaTime );
	}

	public void OnClickAgreeTerms(){
		state = SignupState.Signup;
	}

	/// <summary>
	/// A player with an account elsewhere enters its takeover key instead; the account it saves logs in.
	/// </summary>
	public void OnClickTakeover(){
		takeover.Show();
		takeover.onOk = delegate {
			scene.pLogin.GetComponent<PanelLogin>().state = LoginState.Check;
			scene.state = InitState.Login;
		};
	}

	public void SetOkButtonOn(){
		if(termCheck == null || pInfoCheck == null || termOkButton == null){
			return;
		}

		// Enabled only while both the terms and personal-info toggles are on; either one off
		// disables it.
		termOkButton.interactable = termCheck.isOn && pInfoCheck.isOn;
	}

	void ReadText(){
		string foldername = "terms/";

		// Korean selects the kr folder and every other language falls back to jp, so Japanese
		// reads terms/jp/terms and terms/jp/personal.
		if(ReefPrefs.language == SystemLanguage.Korean ){
			foldername += "kr/";
		}else{
			foldername += "jp/";
		}

		TextAsset txt = Resources.Load<TextAsset>(foldername + "terms");
		termsText.text = txt.text;

		txt = Resources.Load<TextAsset>(foldername + "personal");
		personalText.text = txt.text;
	}
}
