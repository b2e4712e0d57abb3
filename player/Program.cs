// The host: sets the engine's data folder and src/Resources, registers the scene table, loads "-1 start"
// (GameStarter), or the scene named by --scene as pressing play on an open scene does, and runs frames until
// Application.Quit (or until the scene named by --until has loaded), printing the engine's log and each scene as it
// loads; Person answers what the game waits on. Usage: Player [dataFolder] [--scene name] [--until sceneName] [--frames n]
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    public static int Main(string[] args)
    {
        string root = AppContext.BaseDirectory;
        while (root != null && !File.Exists(Path.Combine(root, "Game.sln"))) root = Path.GetDirectoryName(root);
        var rest = new List<string>(args);
        string until = Option(rest, "--until");
        string frames = Option(rest, "--frames");
        string start = Option(rest, "--scene");
        string data = Path.GetFullPath(rest.Count > 0 ? rest[0] : Path.Combine(root ?? ".", "run", "data"));
        int maxFrames = frames != null ? int.Parse(frames) : int.MaxValue;

        EngineLoop.Setup(data, Path.Combine(root ?? ".", "src", "Resources"));
        SceneTable.Register();
        SceneManager.LoadScene(start ?? "-1 start");
        string scene = null;
        int settled = 0;
        EngineLoop.RunUntil(() =>
        {
            Person.Tap();
            string now = SceneManager.GetActiveScene().name;
            if (now != scene && now != "") Console.WriteLine("scene: " + (scene = now));
            // the scene asked for has run a few frames
            settled = now == until ? settled + 1 : 0;
            return EngineLoop.quitRequested || settled > 30;
        }, maxFrames);
        foreach (var e in EngineLoop.exceptions) Console.WriteLine("exception: " + e);
        return EngineLoop.exceptions.Count == 0 && (until == null || scene == until) ? 0 : 1;
    }

    static string Option(List<string> args, string name)
    {
        int i = args.IndexOf(name);
        if (i < 0 || i + 1 >= args.Count) return null;
        string v = args[i + 1];
        args.RemoveRange(i, 2);
        return v;
    }
}
