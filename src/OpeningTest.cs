/*
 * Plays the opening as one coroutine: a blank screen, a fade into scene1, a wait for its signal, a
 * fade out, then scene2 and a second wait. SceneWait holds a yielding coroutine until its end flag
 * becomes true.
 */
using System.Collections;
using UnityEngine;

public class OpeningTest : MonoBehaviour
{
    public Scene1 scene1;
    public Scene2 scene2;

    IEnumerator Start()
    {
        ReefScreen.ScreenOut();
        yield return new WaitForSeconds(1f);

        ReefScreen.FadeIn(1.5f);

        scene1.SetActive(true);
        yield return scene1.wait;
        yield return ReefScreen.FadeOut(1f);
        scene1.SetActive(false);

        scene2.SetActive(true);
        ReefScreen.ScreenOn();
        yield return scene2.wait;

        yield return null;
    }
}

public class SceneWait : CustomYieldInstruction
{
    public bool end;

    public override bool keepWaiting
    {
        get { return !end; }
    }
}
