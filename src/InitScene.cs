using UnityEngine;

using Galrarel;

/// <summary>
/// Scene "01 init": login, or language and sign-up when there is no account, then the loading of
/// the user data and the tables, the opening, and the next scene. Each step shows its panel while
/// it runs; the panels move the scene on by setting state.
/// </summary>
[Version("v4")]
public class InitScene : FSMManager<InitState>
{
	public GameObject pLogin;
	public GameObject pSignup;
	public GameObject pLoading;
	public GameObject pOpening;

	/// <summary>
	/// The scene after login (also after a restart): a player who has not taken the opening
	/// battle's card yet (start_step is 1 when that battle starts and 3 once its card is taken) goes
	/// to the opening battle; every other player goes on through the new-character check to the lobby.
	/// </summary>
	public static string nextScene
	{
		get { return Reef.user.start_step < 3 ? ReefScene.START_BATTLE : ReefScene.NEWCHAR; }
	}

	protected override void InitializeState()
	{
		AddState(new InitStateEnter(this));
		AddState(new InitStateInit(this));
		AddState(new InitStatePanel(this, InitState.Login, pLogin));
		AddState(new InitStateLanguage(this));
		AddState(new InitStatePanel(this, InitState.Signup, pSignup));
		AddState(new InitStatePanel(this, InitState.Loading, pLoading));
		AddState(new InitStatePanel(this, InitState.Opening, pOpening));
		AddState(new InitStateComplete(this));
		AddState(new InitStateNext(this));
		AddState(new InitStateQuit(this));

		state = InitState.Enter;
	}

	void Awake()
	{
		InitializeState();

		Application.targetFrameRate = ReefDefine.NormalFrameRate;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}

	void Start()
	{
		state = InitState.Init;
	}

	void FixedUpdate()
	{
		UpdateState(Time.deltaTime);
	}
}
