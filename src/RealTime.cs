using System;
using UnityEngine;

/// <summary>
/// The server's clock. Every reply carrying utime syncs it; between replies it runs on the
/// engine's real time, so a wrong device clock does not move it. Before the first sync it
/// follows the device clock.
/// </summary>
public static class RealTime
{
    static bool synced;
    static int syncedSecond;
    static float syncedAt;

    public static void Sync(int utime)
    {
        synced = true;
        syncedSecond = utime;
        syncedAt = Time.realtimeSinceStartup;
    }

    /// <summary>
    /// Unix seconds on the server clock; the *_dtm values of replies compare with this.
    /// </summary>
    public static int second
    {
        get
        {
            if (!synced)
                return (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            return syncedSecond + (int)(Time.realtimeSinceStartup - syncedAt);
        }
    }

    /// <summary>
    /// second shifted by the local time-zone offset, so whole days and periods fall on local
    /// midnight.
    /// </summary>
    public static int localSecond
    {
        get { return second + (int)TimeZoneInfo.Local.GetUtcOffset(DateTime.UtcNow).TotalSeconds; }
    }

    /// <summary>
    /// The server time as a local date.
    /// </summary>
    public static DateTime now
    {
        get { return DateTimeOffset.FromUnixTimeSeconds(second).LocalDateTime; }
    }

    /// <summary>
    /// Frame time not slowed or stopped by Time.timeScale (pauses, battle speed).
    /// </summary>
    public static float deltaTime
    {
        get { return Time.unscaledDeltaTime; }
    }
}
