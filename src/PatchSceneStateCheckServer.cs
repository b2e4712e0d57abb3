/*
 * Checks server status before patching. DoWork requests it, showing a three-second toast on a
 * request error, and when the server reports isOut it shows a notice popup whose callback marks
 * quit. OnCheck waits for isDone, then picks Quit or Init.
 */
using System;
using UnityEngine;
using System.Collections;

using Galrarel;

[Version ("v4" )]
public class PatchSceneStateCheckServer : PatchSceneStateImpl {
	bool isDone;
	bool isQuit;
	
	public PatchSceneStateCheckServer( PatchScene scene ) : base(scene, PatchSceneState.CheckServer){
	}
	
	public override void OnEnter(){
		isDone = false;
		isQuit = false;
		CoroutineRunner.Start(scene, DoWork());
	}
	
	public override bool OnCheck(ref PatchSceneState state){
		if(isDone == false){
			return false;
		}
		
		if(isQuit == true){
			state = PatchSceneState.Quit;
		}else{
			state = PatchSceneState.Init;
		}
		
		return true;
	}

	IEnumerator DoWork(){
		var req = Reef.GetServerStatus();

		yield return req;

		if(req.isError){
			yield return Toast.Show(req.error, 3);
			isDone = true;
			isQuit = true;
		}

		if(req.response.isOut){
			AlarmText.ShowPopup("お知らせ", req.response.msg, ()=>{
				isQuit = true;
				isDone = true;
			});
		}else{
			isDone = true;
		}

		// Keeps the coroutine alive until the popup's callback sets isDone.
		while(isDone == false){
			yield return null;
		}
	}
}
