/*
 * Records a tap: tap starts false and OnTap sets it for other code to poll.
 */
using UnityEngine;

public class RestartPanelComplete : MonoBehaviour {
	public bool tap{ get; private set; }
	void Start () {
		tap = false;
	}

	public void OnTap(){
		tap = true;
	}
}
