using System.Collections;
using UnityEngine;

using Galrarel;

/// <summary>
/// Scene "00 logo": shows the logo for a while, then goes on to the patch scene, which fades in
/// from the dark screen this one leaves.
/// </summary>
[Version("v4")]
public class LogoScene : MonoBehaviour
{
	public float time = 2f;

	IEnumerator Start()
	{
		yield return ReefScreen.FadeIn();

		yield return new WaitForSeconds(time);

		SceneUtility.LoadScene(ReefScene.PATCH, true);
	}
}
