/*
 * Top-level patch scene state machine over PatchSceneState. Awake registers the seven states,
 * fades in, sets the normal frame rate and keeps the screen awake. Start moves to CheckServer and
 * FixedUpdate advances the machine; the Next state leaves through OnNextScene, which loads the
 * init scene.
 */
using UnityEngine;
using Galrarel;
using System;

public enum PatchSceneState {
	Enter,
	CheckServer,
	Init,
	Patch,
	Noti,
	Next,
	Quit
}

[Version ("v4" )]
public class PatchScene : FSMManager<PatchSceneState> {
	public AudioClip bgm;
	public GameObject pPatch;
	
	protected override void InitializeState() {
		AddState(new PatchSceneStateEnter(this));
		AddState(new PatchSceneStateCheckServer(this));
		AddState(new PatchSceneStateInit(this));
		AddState(new PatchSceneStatePatch(this));
		AddState(new PatchSceneStateNoti(this));
		AddState(new PatchSceneStateNext(this));
		AddState(new PatchSceneStateQuit(this));

		state = PatchSceneState.Enter;
	}

	void Awake () {
		if(ReefScene.OnAwake() == false){
			return;
		}

		InitializeState();

		ReefScreen.FadeIn();

		Application.targetFrameRate = ReefDefine.NormalFrameRate;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}

	void Start () {
		Debug.Log(gameObject.name);
		state = PatchSceneState.CheckServer;
	}
	
	void OnDestroy () {

	}

	void FixedUpdate () {
		UpdateState( Time.deltaTime );
	}

	public void OnNextScene(){
		SceneUtility.LoadScene(ReefScene.INIT, true);
	}

	/// <summary>
	/// Static, so it outlives this scene object; PatchSceneStateInit sets it on its first run and
	/// skips setup on later visits.
	/// </summary>
	public static bool isInit = false;
}
