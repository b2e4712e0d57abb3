/*
 * Checks server reachability as a coroutine, waiting up to 3 seconds for the ping endpoint.
 */
using UnityEngine;
using Galrarel;

public class PingRequest
{
    const float timeoutSec = 3f;

    public int status; // -1 = fail, 0 = success

    public PingRequest() { }

    public System.Collections.IEnumerator Check()
    {
        status = 0;

        var uri = ReefSettings.serverUri.CombineUri("v4/etc/getPing.php");
        var www = new WWW(uri);

        var time = 0f;
        while(true)
        {
            // Time.deltaTime is added up each frame, so at 60 frames per second the limit is
            // reached after about 180 frames.
            time += Time.deltaTime;

            if(time >= timeoutSec || www.isDone)
                break;

            yield return null;
        }

        if(!www.isDone || !string.IsNullOrEmpty(www.error))
            status = -1;
    }
}
