using System.Collections;
using UnityEngine;

using Galrarel;

/// <summary>
/// Scene "02.1 new char checker", passed on every way to the lobby: a core card in the inventory
/// whose hero the player does not own yet becomes that hero (NewCharacterManager shows each one),
/// then the lobby loads.
/// </summary>
[Version("v4")]
public class NewCharChecker : MonoBehaviour
{
	IEnumerator Start()
	{
		ReefScreen.FadeIn();

		NewCharacterManager.CheckNewCharacter();
		yield return NewCharacterManager.ShowNewCharacter();

		SceneUtility.LoadScene(ReefScene.LOBBY, true);
	}
}
