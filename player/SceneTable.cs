// The host's scene table: each scene name with the game classes it holds and the links between them that the code
// reads. Nothing else of a scene is written. Classes are named here as text so that a class left out of the build
// only leaves its scene short (it is reported), not the host unbuilt.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class SceneTable
{
    // scene name -> the classes it holds, in the order they are created
    static readonly string[][] scenes =
    {
        new[] { "-1 start", "GameStarter" },
        new[] { "01 patch", "PatchScene", "PanelPatch", "RemoteNotification" },
    };

    // scene, holder class, field, class of the object it points at
    static readonly string[][] links =
    {
        new[] { "01 patch", "PatchScene", "pPatch", "PanelPatch" },
    };

    public static void Register()
    {
        foreach (var s in scenes)
        {
            var types = new List<Type>();
            for (int i = 1; i < s.Length; i++)
            {
                var t = Find(s[i]);
                if (t != null) types.Add(t);
                else Debug.LogWarning("scene table: " + s[0] + " lacks " + s[i] + " (not in the build)");
            }
            SceneManager.Register(s[0], types.ToArray());
        }
        foreach (var l in links)
        {
            Type holder = Find(l[1]), target = Find(l[3]);
            if (holder != null && target != null) SceneManager.Link(l[0], holder, l[2], target);
        }
    }

    public static Type Find(string name)
    {
        foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
        {
            var t = asm.GetType(name);
            if (t != null && typeof(Component).IsAssignableFrom(t)) return t;
        }
        return Type.GetType(name + ", Game");
    }
}
