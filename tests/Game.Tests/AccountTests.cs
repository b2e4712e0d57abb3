using System;
using System.IO;
using System.Linq;
using Galrarel;
using Galrarel.Network;
using StandIn;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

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

    static T Send<T>(T request) where T : Request
    {
        Wait(() => request.isDone);
        return request;
    }

    IssuedAccount Issue(string nname)
    {
        var account = new IssuedAccount { unum = "900001", id = "ID" + nname, pw = "PW" + nname, nname = nname };
        server.accounts.Add(account);
        return account;
    }

    [Fact]
    public void LaunchInitialisesNetworkStringsFilterAndKeys()
    {
        new GameObject("starter").AddComponent<GameStarter>();

        Assert.True(SecInt._key >= 1000 && SecFloat._key >= 1000 && SecLong._key >= 1000);
        Assert.True(ReefScene.inited);
        Assert.True(GameString.HasString("label_warning"));
        Assert.True(Curse.IsValidName("ab"));

        EngineLoop.Step();
        Assert.Equal("00 logo", SceneManager.GetActiveScene().name);

        Send(Reef.GetUser());
        Assert.Single(server.api.Received("login_new/getUserInfo"));
    }

    [Fact]
    public void LoginWithStoredAccountSetsAndSavesIt()
    {
        Reef.Initialize();
        var issued = Issue("kai");
        new Account { id = issued.id, pw = issued.pw }.Save();

        var req = Send(Reef.GetUser());

        Assert.False(req.isError);
        Assert.Equal(issued.unum, Reef.user.unum);
        Assert.Equal("kai", Reef.user.nname);
        Assert.Equal(UserStatus.OK, Reef.user.account.ustatus);
        Assert.Equal(issued.unum, Account.Read().unum);
        Assert.Equal("s1", Reef.serverName);
    }

    [Theory]
    [InlineData("506")]
    [InlineData("7303")]
    [InlineData("505")]
    public void LoginErrorsAreTheRequestsOwnResult(string code)
    {
        Reef.Initialize();
        var issued = Issue("kai");
        if (code != "506") new Account { id = issued.id, pw = issued.pw }.Save();
        if (code == "7303") issued.ustatus = "0";
        if (code == "505") server.api.minVersion = "99.0";

        var req = Send(Reef.GetUser());

        Assert.True(req.isError);
        Assert.Equal(code, req.errorCode);
        Assert.Equal(code, req.response.error);
        Assert.Equal("", Reef.user.unum ?? "");
        Assert.Equal(GameString.GetStringFormat("err_getuser", code), req.error);
    }
}
