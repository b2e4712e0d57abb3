using System.Collections;
using UnityEngine;

using Galrarel;

/// <summary>
/// Scene "01 restart" (after a logout or an account deletion): RestartPanelLoading reloads the game
/// info, then RestartPanelComplete waits for a tap, and the game goes on as after login. A failed
/// reload goes back to the init scene to log in anew.
/// </summary>
[Version("v4")]
public class RestartScene : MonoBehaviour
{
	public RestartPanelLoading loading;
	public RestartPanelComplete complete;

	void Awake()
	{
		complete.gameObject.SetActive(false);
	}

	IEnumerator Start()
	{
		ReefScreen.FadeIn();

		while (loading.end == false) {
			yield return null;
		}

		if (loading.error) {
			SceneUtility.LoadScene(ReefScene.INIT, true);
			yield break;
		}

		loading.gameObject.SetActive(false);
		complete.gameObject.SetActive(true);

		while (complete.tap == false) {
			yield return null;
		}

		SceneUtility.LoadScene(InitScene.nextScene, true);
	}
}
