using System;
using System.IO;
using System.Linq;
using Galrarel;
using StandIn;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The login (J4) through Reef, the request classes and NetworkManager,
// against the game-server stand-in on a free loopback port.
[Collection("engine")]
public class AccountTests : IDisposable
{
    readonly StandInServer server;

    public AccountTests()
    {
        EngineLoop.Reset();
        string root = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(root, "Game.sln"))) root = Path.GetDirectoryName(root);
        EngineLoop.Setup(Path.Combine(Path.GetTempPath(), "account-tests-" + Guid.NewGuid()), Path.Combine(root, "src", "Resources"));
        server = StandInServer.Start();
        Resources.Load<ReefSettings>("ReefSettings").__devServerUri = server.serverUri;
        Reef.CleanUser();
        EngineLoop.Step();
        new GameObject("fcm").AddComponent<RemoteNotification>();
    }

    public void Dispose()
    {
        server.Stop();
        EngineLoop.Reset();
    }

    static void Wait(Func<bool> done)
    {
        Assert.True(EngineLoop.RunUntil(done, 3000), "timed out");
    }

    void Start()
    {
        Reef.Initialize();
        GameString.Initialize();
        Curse.Initialize();
    }

    IssuedAccount Issue(string nname)
    {
        var account = new IssuedAccount { unum = "900001", id = "ID" + nname, pw = "PW" + nname, nname = nname };
        server.accounts.Add(account);
        return account;
    }

    static InitScene Scene()
    {
        var scene = new GameObject("init").AddComponent<InitScene>();
        scene.enabled = false;
        return scene;
    }

    [Theory]
    [InlineData(null, LoginState.Complete)]
    [InlineData("506", LoginState.Signup)]
    [InlineData("7303", LoginState.Blocked)]
    [InlineData("505", LoginState.InvalidVer)]
    public void LoginReachesTheStateOfTheReply(string code, LoginState expected)
    {
        Start();
        var issued = Issue("kai");
        new Account { id = issued.id, pw = code == "506" ? "other" : issued.pw }.Save();
        if (code == "7303") issued.ustatus = "0";
        if (code == "505") server.api.minVersion = "99.0";
        var scene = Scene();

        var panel = new GameObject("login").AddComponent<PanelLogin>();
        Wait(() => panel.state == expected);

        Assert.Equal(code == null ? issued.unum : "", Account.Read().unum);
        Assert.Equal(code == null ? InitState.Loading : code == "506" ? InitState.Language : InitState.Enter, scene.state);
    }

}
