using System.Collections;
using UnityEngine.SceneManagement;

/// <summary>
/// Waits until the game server answers a ping. While it does not, NetworkAlarm asks the player to
/// retry (ping again) or go back to the title (the restart scene, which logs in again), which ends the action.
/// </summary>
public static class NetworkCheck
{
    public static IEnumerator Check()
    {
        while (true) {
            var ping = new PingRequest();
            yield return ping.Check();
            if (ping.status == 0)
                yield break;

            bool answered = false;
            bool retry = false;
            NetworkAlarm.Show(
                delegate { answered = true; },
                delegate { answered = true; retry = true; });

            while (!answered)
                yield return null;

            NetworkAlarm.Hide();
            if (!retry) {
                // Title ends the action that asked: the check never returns (its owner goes with the scene).
                SceneManager.LoadScene(ReefScene.RESTART);
                while (true)
                    yield return null;
            }
        }
    }
}
