/*
 * Signs the user out of Google Play Games inside the constructor and marks itself done at once, so
 * a coroutine yielding on it does not wait for sign-out to be confirmed.
 */
using SocialPlatforms = UnityEngine.SocialPlatforms;
using Social = UnityEngine.Social;
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;


[Version("v4")]
public class PlatformDisconnector : CustomYieldInstruction
{
    bool isDone {get; set;}
    /// <summary>
    /// error is never set here, so isError stays false.
    /// </summary>
    public string error {get; private set;}
    public bool isError
    {
        get
        {
            return !string.IsNullOrEmpty(error);
        }
    }
    public override bool keepWaiting
    {
        get
        {
            return !isDone && !isError;
        }
    }

    public PlatformDisconnector()
    {
		PlayGamesPlatform.Instance.SignOut();
      	isDone = true;
    }
}
