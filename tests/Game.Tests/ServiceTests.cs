using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using Galrarel;
using Galrarel.Network;
using StandIn;
using UnityEngine;
using Xunit;

// The patch, chat, store and notification jobs. This part needs only the asset flow; ServiceTests.Jobs.cs holds the
// jobs that run through Reef and the scenes, and Game.Tests.csproj brings it in once their classes are in the build.
[Collection("engine")]
public partial class ServiceTests
{

    // The "s/" bundles the stand-in's manifest lists.
    static string[] StaticBundles()
    {
        string manifest = Path.Combine(Play.root, "stubs", "Server", "patch", Platform.platform, Platform.platform);
        return File.ReadAllLines(manifest).Select(l => l.Split('|')[0]).Where(n => n.StartsWith("s/")).ToArray();
    }

    static void PointAt(StandInServer server, string data)
    {
        var settings = Resources.Load<ReefSettings>("ReefSettings");
        settings.__devServerUri = settings.__devPatchServerUri = server.serverUri;
        NetworkManager.Init(server.serverUri);
        PatchServer.uri = server.patchServerUri;
        LocalPath.path = data;
        // The game sets its data folder once per process and the list resolves its file once; each test has its own folder.
        typeof(AssetBundleLocalList).GetField("m_file", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
    }

    // Every bundle is in the data folder and the asset list names each.
    static void AssertSaved(string[] bundles)
    {
        foreach (var name in bundles)
            Assert.True(File.Exists(Path.Combine(LocalPath.path, name)), name);
        var list = File.ReadAllLines(Path.Combine(LocalPath.path, "assetlist")).Select(l => l.Split('|')[0]);
        Assert.Equal(bundles.OrderBy(n => n), list.OrderBy(n => n));
    }

    static void Run(IEnumerator routine)
    {
        bool done = false;
        CoroutineRunner.Start(routine, () => done = true);
        Assert.True(Play.Until(() => done));
    }

    static Patcher Patch()
    {
        Run(AssetBundleManager.Initialize(false));
        var patcher = new Patcher();
        patcher.BuildPatchList();
        Run(patcher.DoPatch());
        Assert.False(patcher.isError, patcher.error);
        return patcher;
    }

    [Fact]
    public void J17_AfterRepatchEveryStaticBundleIsDownloadedAgain()
    {
        string data = Play.Fresh();
        var server = Play.Server();
        try
        {
            PointAt(server, data);
            Patch();
            Assert.Equal(0, Patch().total);
            ReefPrefs.repatch = true;
            Assert.Equal(StaticBundles().Length, Patch().total);
            Assert.False(ReefPrefs.repatch);
        }
        finally
        {
            server.Stop();
        }
    }
}
