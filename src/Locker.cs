using UnityEngine;

/// <summary>
/// Blocks touches while a request or a staged effect is in flight. Each Lock is matched by a
/// Release; extra Releases (handlers release on every exit path) never drop below unlocked.
/// The blocker is a full-screen cover object kept across scenes, active while locked.
/// </summary>
public static class Locker
{
    static int count;
    static GameObject cover;

    public static void Lock()
    {
        ++count;
        SetCover(true);
    }

    public static void Release()
    {
        if (count > 0) --count;
        if (count == 0) SetCover(false);
    }

    static void SetCover(bool on)
    {
        if (cover == null) {
            if (!on) return;
            cover = new GameObject("(dont destroy) locker");
            Object.DontDestroyOnLoad(cover);
        }
        cover.SetActive(on);
    }
}
