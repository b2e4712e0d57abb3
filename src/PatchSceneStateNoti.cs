/*
 * Waits one frame, then yields on the remote notification registration and moves to Next once
 * done. OnCheck tests isError before isDone, so an error takes precedence and sends the scene to
 * Quit.
 */
using UnityEngine;
using System.Collections;

using Galrarel;

[Version ("v4" )]
public class PatchSceneStateNoti : PatchSceneStateImpl {
	bool isDone;
	bool isError;
	public PatchSceneStateNoti( PatchScene scene ) : base(scene, PatchSceneState.Noti){
	}
	
	public override void OnEnter(){
		isDone = false;
		isError = false;
		CoroutineRunner.Start(scene, DoWork());
	}
	
	public override bool OnCheck(ref PatchSceneState state){
		if(isError){
			state = PatchSceneState.Quit;
			return true;
		}

		if(isDone == false){
			return false;
		}
		
		state = PatchSceneState.Next;
		
		return true;
	}

	IEnumerator DoWork(){
		yield return null;

		yield return RemoteNotification.Instance.register;

		isDone = true;
	}
}
