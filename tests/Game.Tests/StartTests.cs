using System;
using System.IO;
using StandIn;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The start of the game through its scenes and their controllers, with the stand-in server.
[Collection("engine")]
public class StartTests : IDisposable
{
    StandInServer server;

    public StartTests()
    {
        Play.Fresh();
    }

    public void Dispose()
    {
        if (server != null) server.Stop();
        EngineLoop.Reset();
    }

    static string Active { get { return SceneManager.GetActiveScene().name; } }

    void Serve(string replies = null)
    {
        server = server ?? StandInServer.Start(repliesFolder: replies);
        var settings = Resources.Load<ReefSettings>("ReefSettings");
        settings.__devServerUri = server.serverUri + "/";
        settings.__devPatchServerUri = server.patchServerUri;
        Reef.Initialize();
        Reef.CleanUser();
    }

    [Theory]
    [InlineData("1", PatchSceneState.Quit)]
    [InlineData("0", PatchSceneState.Patch)]
    public void J2_ServerStatusClosesOrGoesOn(string isOut, PatchSceneState expected)
    {
        string replies = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        CopyDir(Path.Combine(AppContext.BaseDirectory, "replies"), replies);
        File.WriteAllText(Path.Combine(replies, "etc", "getServerStatus.json"), "{\"is_out\":\"" + isOut + "\",\"msg\":\"maintenance\"}");
        Serve(replies);
        SceneManager.LoadScene(ReefScene.PATCH);
        PatchScene scene = null;
        Assert.True(Play.Until(() => (scene = UnityEngine.Object.FindObjectOfType<PatchScene>()) != null
            && (scene.stateValue >= PatchSceneState.Init || UnityEngine.Object.FindObjectOfType<AlarmText>() != null)));
        var notice = UnityEngine.Object.FindObjectOfType<AlarmText>();
        Assert.Equal(isOut == "1", notice != null);
        if (notice != null)
        {
            Assert.False(EngineLoop.quitRequested);
            notice.OnClickOk();
        }
        Assert.True(Play.Until(() => scene.stateValue == expected));
        Assert.Equal(isOut == "1", EngineLoop.quitRequested);
    }

    // J8: a signed-up player's "01 init" logs in, loads and plays the opening; a touch ends it before the clip does.
    [Fact]
    public void J8_OpeningEndsOnATouch()
    {
        server = Play.Start();
        var signup = Reef.AddUser("opening");
        Assert.True(Play.Until(() => signup.isDone) && !signup.isError, "sign-up");
        SceneManager.LoadScene(ReefScene.INIT);
        var scene = Play.Shown<InitScene>();
        Assert.True(Play.Until(() => scene.stateValue == InitState.Opening, 6000), "the opening");
        var opening = Play.Shown<PanelOpening>();
        Assert.True(Play.Until(() => opening.player.isPlaying), "the clip plays");
        EngineLoop.RunFrames(3);
        Assert.Equal(InitState.Opening, scene.stateValue);
        Input.touchCount = 1;
        Assert.True(Play.Until(() => scene.stateValue != InitState.Opening, 60), "the opening ends");
        Input.touchCount = 0;
        Assert.True(opening.player.time < opening.player.clip.length);
        Assert.True(Play.Until(() => Active == InitScene.nextScene), "the next scene");
    }

    // J1, the README's run: GameStarter to the lobby, answered as a player taps; a first launch signs up and plays the
    // opening battle, the next logs in and goes straight on.
    [Fact]
    public void J1_FirstLaunchSignsUpAndTheNextLogsIn()
    {
        string data = Play.Fresh();
        var first = Launch();
        Assert.True(SecInt._key >= 1000 && SecFloat._key >= 1000 && SecLong._key >= 1000);
        Assert.Contains(ReefScene.START_BATTLE, first);
        Assert.Single(server.api.Received("login_new/addUserInfo"));
        // the opening battle's card made its hero the player's on the way to the lobby
        Assert.NotNull(Reef.user.characters[System.Linq.Enumerable.Single(server.api.Received("character/addCharInfo"))["char_no"]]);
        int logins = server.api.Received("login_new/getUserInfo").Count;
        EngineLoop.Reset();
        EngineLoop.Setup(data, Path.Combine(Play.root, "src", "Resources"));
        SceneTable.Register();
        var next = Launch();
        Assert.DoesNotContain(ReefScene.START_BATTLE, next);
        Assert.Single(server.api.Received("login_new/addUserInfo"));
        Assert.Equal(logins + 1, server.api.Received("login_new/getUserInfo").Count);
    }

    System.Collections.Generic.List<string> Launch()
    {
        // a launch is a new process: the engine and the patch scene's once-a-process setup start over (not the
        // asset bundles' lists, which the old observer's OnDestroy emptied: the new one throws until the first load)
        Serve();
        PatchScene.isInit = false;
        var passed = new System.Collections.Generic.List<string>();
        SceneManager.LoadScene(ReefScene.START);
        Assert.True(Play.Until(() =>
        {
            Person.Tap();
            if (!passed.Contains(Active)) passed.Add(Active);
            return Active == ReefScene.LOBBY;
        }, 20000));
        Assert.All(EngineLoop.exceptions, e => Assert.Contains("AssetBundleObserver", e.StackTrace));
        return passed;
    }

    static void CopyDir(string from, string to)
    {
        foreach (var f in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
        {
            string dst = Path.Combine(to, Path.GetRelativePath(from, f));
            Directory.CreateDirectory(Path.GetDirectoryName(dst));
            File.Copy(f, dst);
        }
    }
}
