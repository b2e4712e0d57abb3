using System.Collections.Generic;
using System.IO;
using System.Linq;
using Assets.SimpleAndroidNotifications;
using Galrarel;
using Galrarel.Network;
using StandIn;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The jobs that run through Reef, the patch scene, the chat, the store and the notifications (see Game.Tests.csproj).
public partial class ServiceTests
{
    // Loads the patch scene and runs it to the confirm popup, noting each state of the panel.
    static PanelPatch PatchScene(StandInServer server, string data, List<PatchState> states)
    {
        PointAt(server, data);
        global::PatchScene.isInit = false;
        SceneManager.LoadScene(ReefScene.PATCH);
        PanelPatch panel = null;
        Play.Until(() => Note(panel = Object.FindObjectOfType<PanelPatch>(), states) == PatchState.Warning);
        return panel;
    }

    static PatchState Note(PanelPatch panel, List<PatchState> states)
    {
        if (!panel) return PatchState.Enter;
        if (states.Count == 0 || states[states.Count - 1] != panel.state) states.Add(panel.state);
        return panel.state;
    }

    [Fact]
    public void J3_PatchDownloadsTheStaticBundlesWritesTheListAndGoesToInit()
    {
        string data = Play.Fresh();
        var server = Play.Server();
        try
        {
            var states = new List<PatchState>();
            var panel = PatchScene(server, data, states);
            string[] bundles = StaticBundles();
            Assert.Equal(bundles.Length, panel.patcher.total);
            panel.OnClickOk();
            Assert.True(Play.Until(() => Note(panel, states) >= 0 && SceneManager.GetActiveScene().name == ReefScene.INIT));
            Assert.Equal(new[] { PatchState.Check, PatchState.Warning, PatchState.Patch, PatchState.Complete }, states);
            AssertSaved(bundles);
        }
        finally
        {
            server.Stop();
        }
    }

    [Fact]
    public void AFailedBundleDownloadEndsInErrorAndQuits()
    {
        string data = Play.Fresh();
        string from = Path.Combine(Play.root, "stubs", "Server", "patch"), patch = Path.Combine(data, "patch");
        foreach (var file in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
        {
            string to = Path.Combine(patch, Path.GetRelativePath(from, file));
            Directory.CreateDirectory(Path.GetDirectoryName(to));
            File.Copy(file, to);
        }
        File.Delete(Path.Combine(patch, Platform.platform, StaticBundles()[1]));
        var server = StandInServer.Start(patch);
        try
        {
            var panel = PatchScene(server, data, new List<PatchState>());
            panel.OnClickOk();
            Assert.True(Play.Until(() => panel.state == PatchState.Error));
            Assert.True(EngineLoop.quitRequested);
            Assert.NotEqual(ReefScene.INIT, SceneManager.GetActiveScene().name);
        }
        finally
        {
            server.Stop();
        }
    }

    // The chat login and lines carry Reef.user; both clients share this process, so the user is switched before each write.
    static void As(string unum, string nname)
    {
        Reef.user.account.unum = unum;
        Reef.user.account.nname = nname;
    }

    static ChatManager Join(string unum, string nname)
    {
        As(unum, nname);
        var chat = new GameObject(nname).AddComponent<ChatManager>();
        Assert.True(Play.Until(() => chat.messages.Count > 0));
        return chat;
    }

    static IMessage Last(ChatManager chat)
    {
        return chat.messages[chat.messages.Count - 1];
    }

    [Fact]
    public void J58_ShoutsReachBothWhispersOnlyTheirTargetAndCurseStopsAFilteredLine()
    {
        Play.Fresh();
        var server = Play.Server();
        try
        {
            Curse.Initialize();
            Reef.chat_url = server.chatUrl;
            ChatManager alice = Join("11", "alice"), bob = Join("22", "bob");

            As("11", "alice");
            Assert.True(alice.Shout("hello"));
            Assert.True(Play.Until(() => Last(bob) is ChatUserScreamingReceive && Last(alice) is ChatUserScreamingReceive));
            Assert.Equal("alice", Last(bob).nname);

            As("22", "bob");
            bob.FindWhisperTarget("alice");
            Assert.True(Play.Until(() => !bob.waitFindUser));
            Assert.Equal("11", bob.whisperTarget);
            Assert.True(bob.Send("psst"));
            Assert.True(Play.Until(() => Last(alice) is ChatUserWhisperReceive));
            Assert.Equal("psst", Last(alice).message);

            int heard = bob.messages.Count;
            Assert.False(bob.Shout("fuck"));
            Play.Until(() => false, 30);
            Assert.Equal(heard, bob.messages.Count);
            Assert.DoesNotContain(bob.messages, m => m is ChatUserWhisperReceive);
        }
        finally
        {
            server.Stop();
        }
    }

    [Fact]
    public void J55_APurchaseOnTheUnpaidStoreFailsAndGrantsNothing()
    {
        string data = Play.Fresh();
        var server = Play.Server();
        try
        {
            PointAt(server, data);
            var store = new GameObject("store").AddComponent<InApp>();
            Assert.True(Play.Until(() => store.inited));
            var list = Reef.GetStoreList();
            Assert.True(Play.Until(() => !list.keepWaiting));
            int gold = Reef.user.gold;

            var purchase = InAppPurchase.Buy(store, list.response.list[0]);
            Assert.True(Play.Until(() => !purchase.keepWaiting));

            Assert.True(purchase.isError);
            Assert.Null(purchase.response);
            Assert.Equal(gold, Reef.user.gold);
            Assert.DoesNotContain(server.requests, r => r.target.EndsWith("setBuyStore.php"));
        }
        finally
        {
            server.Stop();
        }
    }

    [Fact]
    public void J65_PushTokenGoesAsPKeyAndARunningExpeditionIsScheduledOnPause()
    {
        string data = Play.Fresh();
        var server = Play.Server();
        try
        {
            PointAt(server, data);
            var push = new GameObject("push").AddComponent<RemoteNotification>();
            Assert.True(Play.Until(() => push.register.done));
            var login = Reef.GetUser();
            Assert.True(Play.Until(() => !login.keepWaiting));
            Assert.Equal(push.token, server.requests.Last(r => r.target.EndsWith("getUserInfo.php"))["p_key"]);

            var start = Reef.SetExpeditionStart("1", 0, new Party(PartyType.expedition, 0), 5);
            Assert.True(Play.Until(() => !start.keepWaiting));
            Assert.False(start.isError, start.error);
            ReefPrefs.enablePushExpediition = true;
            new GameObject("noti").AddComponent<LocalNotification>();
            NotificationManager.CancelAll();
            EngineLoop.Pause(true);
            var end = NotificationManager.Scheduled.Single(n => n.message == GameString.GetString("noti_end_ep"));
            Assert.InRange(end.delay.TotalSeconds, 3500, 3600);
        }
        finally
        {
            server.Stop();
        }
    }
}
