/*
 * Sets up the game at boot: Awake seeds the SecInt, SecFloat and SecLong keys randomly,
 * initialises core services, the frame rate and LeanTween's tween capacity, and Start loads the
 * logo scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Galrarel;

[Version("v4")]
public class GameStarter : MonoBehaviour
{
	void Awake()
	{
        // The integer Random.Range excludes its maximum, so each key lies between 1000 and
        // int.MaxValue minus one.
        SecInt._key = UnityEngine.Random.Range(1000, int.MaxValue);
        SecFloat._key = UnityEngine.Random.Range(1000, int.MaxValue);
        SecLong._key = UnityEngine.Random.Range(1000, int.MaxValue);
        ReefScene.inited = true;
		Reef.Initialize ();
        GameString.Initialize();
        Curse.Initialize();
        Application.targetFrameRate = ReefDefine.NormalFrameRate;
        LeanTween.init(8000);
	}

	void Start()
	{
        SceneManager.LoadScene("00 logo");
	}
}
