using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;
using System.Linq;
using Assets.SimpleAndroidNotifications;
using Galrarel;
using Galrarel.Network;
using StandIn;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The jobs that run through the patch scene and, from the host's lobby, the chat, the store and the notifications
// (see Game.Tests.csproj).
public partial class ServiceTests
{
    // Loads the patch scene and runs it to the confirm popup, noting each state of the panel.
    static PanelPatch PatchScene(StandInServer server, string data, List<PatchState> states)
    {
        PointAt(server, data);
        // The flag is cleared so the scene's once-a-process setup runs again in this test.
        global::PatchScene.isInit = false;
        SceneManager.LoadScene(ReefScene.PATCH);
        PanelPatch panel = null;
        // The assignment inside the condition keeps the latest panel found, which is returned once
        // it reaches Warning, the confirm popup.
        Play.Until(() => Note(panel = UnityEngine.Object.FindObjectOfType<PanelPatch>(), states) == PatchState.Warning);
        return panel;
    }

    static PatchState Note(PanelPatch panel, List<PatchState> states)
    {
        // Unity's null check also treats a destroyed panel as missing; Enter stands in until the
        // panel exists, and nothing is recorded.
        if (!panel) return PatchState.Enter;
        // Only changes are kept, so frames reading Check, Check, Warning leave [Check, Warning].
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
            // On a fresh data folder every static bundle is due, so the count to patch equals the
            // manifest's list.
            Assert.Equal(bundles.Length, panel.patcher.total);
            panel.OnClickOk();
            // Calling Note here keeps recording the states after OK while the test waits for the
            // init scene.
            Assert.True(Play.Until(() => Note(panel, states) >= 0 && SceneManager.GetActiveScene().name == ReefScene.INIT));
            // The exact sequence rules out an Error state or a return to an earlier state.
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
        // The stub patch folder is copied into this test's data folder so a file can be deleted
        // without touching the shared stub.
        string from = Path.Combine(Play.root, "stubs", "Server", "patch"), patch = Path.Combine(data, "patch");
        foreach (var file in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
        {
            string to = Path.Combine(patch, Path.GetRelativePath(from, file));
            Directory.CreateDirectory(Path.GetDirectoryName(to));
            File.Copy(file, to);
        }
        // The manifest still lists the second static bundle, but its file is gone, so its download
        // fails.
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

    // Another player's chat client, on its own device: logs in to the chat stand-in and keeps every frame it hears.
    sealed class OtherPlayer : IDisposable
    {
        readonly System.Net.Sockets.TcpClient socket;
        readonly System.Net.Sockets.NetworkStream stream;
        public readonly List<Dictionary<string, string>> heard = new List<Dictionary<string, string>>();

        public OtherPlayer(string chatUrl, string unum, string nname)
        {
            int colon = chatUrl.LastIndexOf(':');
            socket = new System.Net.Sockets.TcpClient(chatUrl.Substring(0, colon), int.Parse(chatUrl.Substring(colon + 1)));
            stream = socket.GetStream();
            Task.Run(Listen);
            // The login frame is sent after the listener starts, so the reply to it is heard.
            Write(new Dictionary<string, string> { { "cmd", "0010" }, { "_u_num", unum }, { "_n_nm", nname } });
        }

        public void Write(Dictionary<string, string> msg)
        {
            byte[] data = Encoding.UTF8.GetBytes(JsonSerializer.Serialize(msg));
            // The length goes first as four big-endian bytes; 300 bytes gives 00 00 01 2C.
            stream.Write(new[] { (byte)(data.Length >> 24), (byte)(data.Length >> 16), (byte)(data.Length >> 8), (byte)data.Length }, 0, 4);
            stream.Write(data, 0, data.Length);
        }

        public bool Heard(string cmd, string msg)
        {
            // The lock is needed because Listen adds frames from another thread; a null msg
            // matches any frame with that cmd.
            lock (heard) return heard.Any(m => m["cmd"] == cmd && (msg == null || m.GetValueOrDefault("msg") == msg));
        }

        void Listen()
        {
            // When Dispose closes the socket, the pending read throws, and the catch below ends
            // the thread quietly.
            try
            {
                var header = new byte[4];
                while (Read(header))
                {
                    // The frame length is rebuilt from the big-endian header before the body is
                    // read in full.
                    var data = new byte[(header[0] << 24) | (header[1] << 16) | (header[2] << 8) | header[3]];
                    if (!Read(data)) return;
                    var msg = JsonSerializer.Deserialize<Dictionary<string, string>>(Encoding.UTF8.GetString(data));
                    lock (heard) heard.Add(msg);
                }
            }
            catch (Exception e) when (e is IOException || e is ObjectDisposedException) { }
        }

        bool Read(byte[] buffer)
        {
            for (int got = 0; got < buffer.Length;)
            {
                // A stream read may return fewer bytes than asked for, so the loop continues until
                // the buffer is full.
                int n = stream.Read(buffer, got, buffer.Length - got);
                // Zero means the peer closed the connection, which ends Listen.
                if (n <= 0) return false;
                got += n;
            }
            return true;
        }

        public void Dispose()
        {
            socket.Close();
        }
    }

    // J58 from the lobby's chat button: a line to the channel, a shout, a whisper to a player found by nickname (heard
    // by that player only), and a line with a filtered word kept back with its toast.
    [Fact]
    public void J58_TheChatSendsALineShoutsWhispersToAFoundPlayerAndKeepsBackAFilteredLine()
    {
        var server = Play.Lobby("alice");
        var bob = new OtherPlayer(server.chatUrl, "22", "bob");
        try
        {
            // This loads the word filter that the last step of the test relies on.
            Curse.Initialize();
            // Alice chats only after bob's login has been answered with a 0011 frame.
            Assert.True(Play.Until(() => bob.Heard("0011", null)), "bob in the chat");
            Play.Shown<Menu>().OnClickChat();
            var chat = Play.Shown<PopupChat>();
            chat.input.text = "hello";
            chat.OnClickSend();
            Assert.True(Play.Until(() => chat.lines.text.Contains("hello") && bob.Heard("0040", "hello")), "the line");

            chat.OnClickShout();
            chat.input.text = "hey all";
            chat.OnClickSend();
            Assert.True(Play.Until(() => bob.Heard("0021", "hey all")), "the shout");
            // The frame bob heard last is the shout, and it carries the sender's nickname.
            lock (bob.heard) Assert.Equal("alice", bob.heard.Last()["_n_nm"]);
            chat.OnClickShout();

            chat.OnClickWhisperTarget();
            var find = Play.Shown<PopupFindWhisperTarget>();
            find.input.text = "bob";
            find.OnClickOk();
            // This uses Unity's null, which turns true once the popup's object is destroyed.
            Assert.True(Play.Until(() => find == null), "bob found");
            // The whisper target is the user number bob logged in with, found from his nickname.
            Assert.Equal("22", ChatManager.Instance.whisperTarget);
            chat.input.text = "psst";
            chat.OnClickSend();
            Assert.True(Play.Until(() => bob.Heard("0031", "psst")), "the whisper");
            // A condition that is never true lets the wait run its full 30 frames, enough time for
            // any echo to come back to alice.
            Play.Until(() => false, 30);
            Assert.DoesNotContain(ChatManager.Instance.messages, m => m is ChatUserWhisperReceive);

            int heard;
            // The count is taken under the lock before the filtered send, so the later comparison
            // shows that no frame reached bob.
            lock (bob.heard) heard = bob.heard.Count;
            chat.input.text = "fuck";
            chat.OnClickSend();
            Assert.Equal(GameString.GetString("msg_invalid_chat"), Play.Shown<ToastMessage2>().text.text);
            // The refused line stays in the input field.
            Assert.Equal("fuck", chat.input.text);
            Play.Until(() => false, 30);
            lock (bob.heard) Assert.Equal(heard, bob.heard.Count);
        }
        finally
        {
            bob.Dispose();
            server.Stop();
        }
    }

    // J55 with the lobby's store (InApp): no shop screen in src drives a purchase, so InAppPurchase.Buy is called.
    [Fact]
    public void J55_APurchaseOnTheUnpaidStoreFailsAndGrantsNothing()
    {
        var server = Play.Lobby("buyer");
        try
        {
            var store = Play.Shown<InApp>();
            Assert.True(Play.Until(() => store.inited));
            var list = Reef.GetStoreList();
            Assert.True(Play.Until(() => !list.keepWaiting));
            // Gold is noted before the purchase so the test can show it is unchanged.
            int gold = Reef.user.gold;

            var purchase = InAppPurchase.Buy(store, list.response.list[0]);
            Assert.True(Play.Until(() => !purchase.keepWaiting));

            Assert.True(purchase.isError);
            Assert.Null(purchase.response);
            Assert.Equal(gold, Reef.user.gold);
            // No purchase record reaches the server.
            Assert.Empty(server.api.Received("shop/setBuyStore"));
        }
        finally
        {
            server.Stop();
        }
    }

    // J65 in the lobby: its login carried the push token, and its LocalNotification schedules a running expedition's
    // end when the game is paused.
    [Fact]
    public void J65_PushTokenGoesAsPKeyAndARunningExpeditionIsScheduledOnPause()
    {
        var server = Play.Lobby("push");
        try
        {
            Assert.NotNull(RemoteNotification.Instance.token);
            // The last login request carries the push token as p_key.
            Assert.Equal(RemoteNotification.Instance.token, server.api.Received("login_new/getUserInfo").Last()["p_key"]);

            var start = Reef.SetExpeditionStart("1", 0, new Party(PartyType.expedition, 0), 5);
            Assert.True(Play.Until(() => !start.keepWaiting));
            Assert.False(start.isError, start.error);
            ReefPrefs.enablePushExpediition = true;
            Play.Shown<LocalNotification>();
            // Clearing the schedule first leaves only what pausing schedules.
            NotificationManager.CancelAll();
            EngineLoop.Pause(true);
            var end = NotificationManager.Scheduled.Single(n => n.message == GameString.GetString("noti_end_ep"));
            // The window allows for seconds that pass between starting the expedition and pausing.
            Assert.InRange(end.delay.TotalSeconds, 3500, 3600);
        }
        finally
        {
            server.Stop();
        }
    }
}
