using System.Collections;
using UnityEngine.SceneManagement;

/// <summary>
/// Waits until the game server answers a ping. While it does not, NetworkAlarm asks the player to
/// retry (ping again) or go back to the title (the restart scene, which logs in again).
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
                SceneManager.LoadScene(ReefScene.RESTART);
                yield break;
            }
        }
    }
}
