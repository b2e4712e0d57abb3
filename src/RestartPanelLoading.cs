/*
 * Runs the game init request on Start; end turns true when it finishes, and on failure error is
 * set as well and the error shows as a three-second toast.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using Galrarel;

[Version ("v4" )]
public class RestartPanelLoading : MonoBehaviour {
	public bool error{ get; private set; }
	public bool end{ get; private set; }

	IEnumerator Start () {
		error = false;
		end = false;

		Galrarel.Network.Request req = null;

		req = Reef.InitGame();

		yield return req;
		
		if(req.isError){
			end = true;
			error = true;
			Toast.Show(req.displayError,3);
			yield break;
		}
		
		end = true;
	}
}
