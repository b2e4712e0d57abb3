// Stands in for Unity's Social API (UnityEngine.Social, UnityEngine.SocialPlatforms): the local user is never signed in.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface IUserProfile
    {
        string id { get; }
    }

    public interface ILocalUser : IUserProfile
    {
        void Authenticate(Action<bool, string> callback);
    }
}

namespace UnityEngine
{
    public static class Social
    {
        class LocalUser : ILocalUser
        {
            public string id { get { return "0"; } }

            public void Authenticate(Action<bool, string> callback)
            {
                // Every call fails here, whereas Unity's built-in local platform signs the local
                // user in.
                callback(false, "Authentication failed: no game service on this device");
            }
        }

        public static ILocalUser localUser { get; } = new LocalUser();
    }
}
