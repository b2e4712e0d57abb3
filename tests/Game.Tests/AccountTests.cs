using System;
using Galrarel;
using StandIn;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The login (J4) at the host's "01 init", for an account saved on this device, by the reply of the game-server
// stand-in: each reply's branch of PanelLogin and where the scene goes on.
[Collection("engine")]
public class AccountTests : IDisposable
{
    readonly StandInServer server;

    public AccountTests()
    {
        server = Play.Start();
        // The string tables, as GameStarter loads them at the program's start.
        GameString.Initialize();
    }

    public void Dispose()
    {
        server.Stop();
        EngineLoop.Reset();
    }

    [Theory]
    [InlineData(null, LoginState.Complete)]
    [InlineData("506", LoginState.Signup)]
    [InlineData("7301", LoginState.Signup)]
    [InlineData("7303", LoginState.Blocked)]
    [InlineData("505", LoginState.InvalidVer)]
    public void J4_LoginReachesTheStateOfTheReply(string code, LoginState expected)
    {
        var issued = new IssuedAccount { unum = "900001", id = "IDkai", pw = "PWkai", nname = "kai" };
        server.accounts.Add(issued);
        new Account { id = issued.id, pw = code == "506" ? "other" : issued.pw }.Save();
        if (code == "7301") issued.deleted = true;
        if (code == "7303") issued.ustatus = "0";
        if (code == "505") server.api.minVersion = "99.0";

        SceneManager.LoadScene(ReefScene.INIT);
        var panel = Play.Shown<PanelLogin>();
        var scene = Play.Shown<InitScene>();
        Assert.True(Play.Until(() => panel.stateValue == expected), panel.stateValue.ToString());
        Assert.Equal(code == null ? issued.unum : "", Account.Read().unum);
        if (code == null) Assert.True(Play.Until(() => scene.stateValue == InitState.Loading), "the loading");
        else if (expected == LoginState.Signup) Play.Shown<PopupLanguage>();
        else
        {
            // Its alarm first; once dismissed, the game quits.
            var alarm = Play.Shown<Alarm>();
            EngineLoop.RunFrames(30);
            Assert.False(EngineLoop.quitRequested);
            alarm.OnClickOk();
            Assert.True(Play.Until(() => EngineLoop.quitRequested), "quit");
        }
    }
}
