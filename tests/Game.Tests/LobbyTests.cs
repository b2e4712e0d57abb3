// The lobby's character viewer (J64) from the host's lobby (Play.Lobby); the gacha draw is in ModeJobTests.
using System;
using System.Linq;
using Galrarel;
using StandIn;
using UnityEngine;
using Xunit;

[Collection("engine")]
public class LobbyTests : IDisposable
{
    readonly StandInServer server;

    public LobbyTests()
    {
        server = Play.Lobby("viewer");
    }

    public void Dispose()
    {
        server.Stop();
        EngineLoop.Reset();
    }

    [Fact]
    public void J64_TheLobbyViewerSeatsTheMainPartysHeroesFocusesAndATapOutsideGoesBack()
    {
        Party party = Reef.user.parties.mainParty;
        Assert.False(party.isEmpty);
        var viewer = Play.Shown<LobbyCharacterViewer>();
        Assert.True(Play.Until(() => viewer.seats.Count(s => s.GetComponentInChildren<UIPlayer>() != null) == party.memberCount), "the heroes");
        for (int i = 0; i < viewer.seats.Length; i++)
        {
            var hero = viewer.seats[i].GetComponentInChildren<UIPlayer>();
            Assert.Equal(party[i] != null, hero != null);
            if (hero != null) Assert.StartsWith(party[i].data.model_01, hero.name);
        }

        // The focus on the first seat (a tap's raycast finds its hero; the engine stand-in's physics hits nothing, so
        // the move the focus makes is called): the camera narrows to it, and the hero's info replaces the menus.
        viewer.MoveCamToTarget(0);
        Assert.True(Play.Until(() => !viewer.IsLock), "the camera move");
        Assert.Equal(viewer.focusFOV, viewer.cam.fieldOfView);
        Assert.True(viewer.scene.characterInfo.activeSelf);
        Assert.False(viewer.scene.lobbyUI.activeSelf);

        // A tap on empty space moves back.
        DigitalRubyShared.FingersScript.Instance.Tap(10, 10);
        Assert.True(Play.Until(() => viewer.cam.fieldOfView == viewer.normalFOV && !viewer.IsLock), "the camera back");
        Assert.True(viewer.scene.lobbyUI.activeSelf);
        Assert.False(viewer.scene.characterInfo.activeSelf);
    }
}
