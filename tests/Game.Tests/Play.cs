// Shared by the tests: a fresh engine on a data folder of its own, with src/Resources and the host's scene table,
// and the stand-in server on a free loopback port. The tests share the static engine, so they run one at a time.
using System;
using System.IO;
using StandIn;
using UnityEngine;
using Xunit;

[CollectionDefinition("engine", DisableParallelization = true)]
public class EngineCollection { }

public static class Play
{
    public static readonly string root = FindRoot();

    // A new engine: every object gone, an empty data folder, the scene table registered.
    public static string Fresh()
    {
        EngineLoop.Reset();
        string data = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        EngineLoop.Setup(data, Path.Combine(root, "src", "Resources"));
        SceneTable.Register();
        return data;
    }

    // The stand-in servers on free loopback ports.
    public static StandInServer Server()
    {
        return StandInServer.Start();
    }

    // Pumps frames until done() holds (or the frames run out); says whether it held.
    public static bool Until(Func<bool> done, int maxFrames = 3000)
    {
        return EngineLoop.RunUntil(done, maxFrames);
    }

    static string FindRoot()
    {
        string dir = AppContext.BaseDirectory;
        while (dir != null && !File.Exists(Path.Combine(dir, "Game.sln"))) dir = Path.GetDirectoryName(dir);
        return dir;
    }
}
