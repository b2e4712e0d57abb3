// Shared by the tests: a fresh engine on a data folder of its own, with src/Resources and the host's scene table,
// and the stand-in server on a free loopback port. The tests share the static engine, so they run one at a time.
using System;
using System.IO;
using Galrarel;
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
        // As in a new process, no new hero waits to be shown (a test's popup that failed leaves its card queued).
        NoNewHero();
        // nor is the screen locked (a stamp's reward holds the lock for seconds), nor have the notices been shown
        for (int i = 0; i < 100; i++) Locker.Release();
        NoticeManager.showNoti = false;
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

    // A fresh engine as the patch scene leaves it for "01 init", pointed at a new stand-in server (returned; the test
    // stops it): no account on this device, the push token's RemoteNotification (a "01 patch" part) and the bundle
    // list there.
    public static StandInServer Start()
    {
        string data = Fresh();
        var server = Server();
        var settings = Resources.Load<ReefSettings>("ReefSettings");
        settings.__devServerUri = server.serverUri + "/";
        settings.__devPatchServerUri = server.patchServerUri;
        PatchServer.uri = server.patchServerUri;
        LocalPath.path = data;
        DBPath.path = Path.Combine(root, "src");
        Reef.Initialize();
        Reef.CleanUser();
        new GameObject("push").AddComponent<RemoteNotification>();
        // The patch scene's part: the bundle list.
        bool listed = false;
        CoroutineRunner.Start(AssetBundleManager.Initialize(false), () => listed = true);
        Assert.True(Until(() => listed), "bundles");
        return server;
    }

    // A new player who has signed up and taken the opening battle's card in an earlier launch, through the host's "01 init" (login, the
    // tables, the player's data) to the lobby, against the stand-in server (returned; the test stops it); what the
    // lobby shows on entering (the day's stamp, the notices, the mail: J59, J60, J62) closed as a tap closes it,
    // unless greeted is false.
    public static StandInServer Lobby(string nickname, bool greeted = true)
    {
        var server = Start();
        var signup = Reef.AddUser(nickname);
        Assert.True(Until(() => signup.isDone) && !signup.isError, "sign-up");
        var card = Reef.GetCardStartBattle("1021");
        Assert.True(Until(() => card.isDone) && !card.isError, "card");
        // the card's hero became the player's in that launch; this one starts with no user data and none waiting
        NoNewHero();
        Reef.CleanUser();
        UnityEngine.SceneManagement.SceneManager.LoadScene(ReefScene.INIT);
        Assert.True(Until(() => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == ReefScene.LOBBY, 6000), "lobby");
        if (!greeted) return server;
        Assert.True(Until(() => Find<PopupLoginStamp>() != null && GameObject.Find("(dont destroy) locker") == null && Find<PopupMessage>() != null), "the lobby's greeting");
        Find<PopupLoginStamp>().OnClose();
        if (Find<PopupNoticeList>() != null) Find<PopupNoticeList>().OnClickClose();
        Find<PopupMessage>().OnClickOk();
        EngineLoop.RunFrames(3);
        return server;
    }

    static void NoNewHero()
    {
        typeof(NewCharacterManager).GetField("newCharList", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static)
            .SetValue(null, new System.Collections.Generic.List<CardInfoData>());
    }

    // The story map's first field, from the lobby's battle menu as its story button opens it.
    public static PopupAreaSelect FirstField()
    {
        Shown<Menu>().OnClickBattle();
        Shown<PopupMenuContents>().OnClickStory();
        Shown<PopupWorldSelect>().OnSelectWorld(Reef.user.record.GetWorld("101"));
        var fields = Shown<PopupFieldSelect>();
        Assert.True(Until(() => fields.IsInited() && GameObject.Find("(dont destroy) locker") == null), "the fields");
        fields.OnSelectField(Reef.user.record.GetFieldList("101")[0]);
        return Shown<PopupAreaSelect>();
    }

    // The menu's close button tapped, once its scene has set what it does: back to the lobby.
    public static void Back()
    {
        Assert.True(Until(() => MenuClose.GetEscape() != null), "the close button's escape");
        Shown<MenuClose>().OnClick();
        Assert.True(Until(() => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == ReefScene.LOBBY), "back to the lobby");
    }

    static T Find<T>() where T : Component
    {
        return UnityEngine.Object.FindObjectOfType<T>();
    }

    // The first object of T, once one is there (within frames).
    public static T Shown<T>(int frames = 600) where T : Component
    {
        T found = null;
        Assert.True(Until(() => (found = UnityEngine.Object.FindObjectOfType<T>()) != null, frames), typeof(T).Name);
        return found;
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
