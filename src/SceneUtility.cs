using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

using Galrarel;

/// <summary>
/// Scene changes of the game. With fade the screen is faded out first (unless it already is dark),
/// then the scene loads; without it the scene loads at once, for callers that faded out themselves.
/// The name is kept in ReefScene.currentScene, which moves the one before into lastScene.
/// </summary>
[Version("v4")]
public static class SceneUtility
{
	public static void LoadScene(string name)
	{
		LoadScene(name, false);
	}

	public static void LoadScene(string name, bool fade)
	{
		ReefScene.currentScene = name;

		if (fade == true && ReefScreen.IsFadeOut() == false) {
			CoroutineRunner.Start(FadeAndLoad(name));
			return;
		}

		SceneManager.LoadScene(name);
	}

	static IEnumerator FadeAndLoad(string name)
	{
		yield return ReefScreen.FadeOut();

		SceneManager.LoadScene(name);
	}
}
