// The host: sets the engine's data folder and src/Resources, registers the scene table, loads "-1 start"
// (GameStarter) and runs frames until Application.Quit. Usage: Player [dataFolder] [maxFrames]
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    public static int Main(string[] args)
    {
        string root = AppContext.BaseDirectory;
        while (root != null && !File.Exists(Path.Combine(root, "Game.sln"))) root = Path.GetDirectoryName(root);
        string data = args.Length > 0 ? args[0] : Path.Combine(root ?? ".", "run", "data");
        int maxFrames = args.Length > 1 ? int.Parse(args[1]) : int.MaxValue;
        EngineLoop.Setup(data, Path.Combine(root ?? ".", "src", "Resources"));
        SceneTable.Register();
        SceneManager.LoadScene("-1 start");
        EngineLoop.RunUntil(() => EngineLoop.quitRequested, maxFrames);
        return EngineLoop.exceptions.Count == 0 ? 0 : 1;
    }
}
