/*
 * Plays the opening video: Start prepares and plays it, muting audio unless BGM is enabled; Update
 * fades out when the clip ends or a touch has set stop, then marks the init scene Complete.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Video;

using Galrarel;

public class PanelOpening : MonoBehaviour {
	public InitScene scene;
	public VideoPlayer player;

	bool stop;
	bool wait = true;
	
	IEnumerator Start () {
		wait = true;
		player.Prepare();

		while(player.isPrepared == false){
			yield return null;
		}

		stop = false;
		wait = false;
		player.Play();
		player.GetTargetAudioSource(0).mute = !ReefPrefs.enableBgm;
		ReefScreen.FadeIn();
	}

	void Update () {
		if(wait == true){
			return;
		}

		if(stop == true || player.time >= player.clip.length){
			// Set before fading so later frames return early and the fade-out is started only
			// once.
			wait = true;
			ReefScreen.FadeOut(delegate {
				scene.state = InitState.Complete;
			});
		}

		if(Input.touchCount > 0){
			stop = true;
		}
	}
}
