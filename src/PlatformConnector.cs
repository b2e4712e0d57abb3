/*
 * Signs the local user in through Google Play Games and acts as a yield instruction. A coroutine
 * waiting on it resumes once authentication succeeds or reports an error, and on success playerId
 * and userType are available.
 */
using SocialPlatforms = UnityEngine.SocialPlatforms;
using Social = UnityEngine.Social;
using UnityEngine;

using GooglePlayGames;
using GooglePlayGames.BasicApi;



[Version("v4")]
public class PlatformConnector : CustomYieldInstruction
{
    bool isDone {get; set;}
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
            // Keeps waiting until the callback either marks success or stores a non-empty error.
            return !isDone && !isError;
        }
    }

    public string playerId {get; private set;}
    public UserType userType {get; private set;}

    public PlatformConnector()
    {
		PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().Build();

		// Enable debug logs (optional)
		PlayGamesPlatform.InitializeInstance(config);
		PlayGamesPlatform.DebugLogEnabled = true;
		// Activate the Play Games platform. This will make it the default
		// implementation of Social.Active
		PlayGamesPlatform.Activate();

		Social.localUser.Authenticate((bool result, string error) => 
		{
			if(result)
			{
				isDone = true;
				playerId = Social.localUser.id;
				userType = UserType.G;
			}
			else
			{
				// On failure, playerId and userType stay unset.
				this.error = error;
			}
		});
    }
}
