using System.Collections;
using UnityEngine;

namespace Galrarel.Network
{
    /// <summary>
    /// Sends the game's requests: GET serverUri/ver/target?query over WWW. Each call runs on its own
    /// coroutine, so a request completes whether or not anyone waits on it.
    /// </summary>
    public static class NetworkManager
    {
        static string serverUri;

        public static void Init(string serverUri)
        {
            NetworkManager.serverUri = serverUri;
        }

        /// <summary>
        /// uri is the target with its query, as the request built it.
        /// </summary>
        public static void GET(Request request, string uri, string ver)
        {
            var www = new WWW(serverUri.CombineUri(ver).CombineUri(uri));
            CoroutineRunner.Start(__Get(request, www));
        }

        static IEnumerator __Get(Request request, WWW www)
        {
            yield return www;

            var error = www.error;
            var body = string.IsNullOrEmpty(error) ? www.bytes : null;
            www.Dispose();

            request.Complete(error, body);
        }
    }
}
