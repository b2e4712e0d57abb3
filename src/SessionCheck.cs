using System.Collections;
using UnityEngine.SceneManagement;

/// <summary>
/// Handlers pass every request's error code here before handling it themselves. A code saying
/// the session is no longer valid shows SessionAlarm; its OK sends the player back through the
/// restart scene to log in again. Any other code passes straight through.
/// </summary>
public static class SessionCheck
{
    /// <summary>
    /// The account-state codes are 7301 (deleted, leads to sign-up) and 7303 (blocked); 7302, the
    /// one the login and sign-up states do not handle, is the session taken over by another login.
    /// </summary>
    const string SESSION_EXPIRED = "7302";

    public static IEnumerator Check(string code)
    {
        if (code != SESSION_EXPIRED)
            yield break;

        bool ok = false;
        SessionAlarm.Show(delegate { ok = true; });
        while (!ok)
            yield return null;

        SessionAlarm.Hide();
        // OK ends the action that asked: the check never returns (its owner goes with the scene).
        SceneManager.LoadScene(ReefScene.RESTART);
        while (true)
            yield return null;
    }
}
