/*
 * One-time setup state: DoWork copies the patch server URI and local paths from settings, then
 * initializes asset bundles and the tracker in that order. OnCheck moves to Patch once isDone is
 * set.
 */
using UnityEngine;
using System.Collections;

using Galrarel;

[Version ("v4" )]
public class PatchSceneStateInit : PatchSceneStateImpl {
	bool isDone;
	
	public PatchSceneStateInit( PatchScene scene ) : base(scene, PatchSceneState.Init){
	}

	public override void OnEnter () {
		isDone = false;
		CoroutineRunner.Start(scene, DoWork());
	}

	public override bool OnCheck(ref PatchSceneState state){
		if(isDone == false){
			return false;
		}

		state = PatchSceneState.Patch;

		return true;
	}
	
	IEnumerator DoWork(){

		// The static flag makes later visits, such as after a reload, go straight to Patch.
		if(PatchScene.isInit == true){
			isDone = true;
			yield break;
		}
		
		PatchScene.isInit = true;

		PatchServer.uri = ReefSettings.patchServerUri;
		LocalPath.path = ReefSettings.localPath;
		DBPath.path = ReefSettings.localPath;

		yield return AssetBundleManager.Initialize(ReefSettings.simulatorMode);

		yield return Tracker.Initialize<ReefTracker>();

		isDone = true;
	}
}
