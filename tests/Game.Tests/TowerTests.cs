// The tower and the colosseum: from the lobby's battle menu, as a tap calls it, through each mode's lobby
// and battle scene (fought on auto) to the end request the stand-in server receives, and back to the mode's lobby.
using System;
using System.Linq;
using Galrarel;
using StandIn;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[Collection("engine")]
public class TowerTests : IDisposable
{
    StandInServer server;

    public void Dispose()
    {
        if (server != null) server.Stop();
        EngineLoop.Reset();
    }

    static string Errors()
    {
        return string.Join("\n", EngineLoop.exceptions);
    }

    // A player in the lobby, battles on auto, who opens the battle menu.
    PopupMenuContents BattleMenu(string nickname)
    {
        server = Play.Lobby(nickname);
        ReefPrefs.battleAuto = true;
        Play.Shown<Menu>().OnClickBattle();
        return Play.Shown<PopupMenuContents>();
    }

    // The end request (a lost floor's continue offer declined); then a tap on the result screen goes back to the
    // mode's lobby.
    ApiRequest Ended(string target, string lobby)
    {
        PopupChargeShop retry = null;
        Assert.True(Play.Until(() => server.api.Received(target).Count > 0 || (retry = UnityEngine.Object.FindObjectOfType<PopupChargeShop>()) != null, 30000), target + "\n" + Errors());
        if (retry != null) retry.OnClickCancel();
        Assert.True(Play.Until(() => server.api.Received(target).Count > 0, 30000), target + "\n" + Errors());
        BattleResultUI result = null;
        Assert.True(Play.Until(() => (result = UnityEngine.Object.FindObjectOfType<BattleResultUI>()) != null && result.gameObject.activeSelf), Errors());
        result.OnClickOk();
        Assert.True(Play.Until(() => SceneManager.GetActiveScene().name == lobby && UnityEngine.Object.FindObjectOfType<BattleResultUI>() == null), Errors());
        return server.api.Received(target).Last();
    }

    TowerLobby TowerLobby()
    {
        BattleMenu("climber").OnClickTower();
        TowerLobby lobby = Play.Shown<TowerLobby>();
        Assert.True(Play.Until(() => lobby.tower != null), Errors());
        return lobby;
    }

    [Fact]
    public void J50_TowerFloorIsFoughtToItsEndAndBack()
    {
        TowerLobby lobby = TowerLobby();
        Assert.Equal(1, Reef.user.tower_floor);
        // The party's hero strong enough to win the floor.
        Reef.user.AddorUpdateCharacter(new CharacterResponse { char_no = "1021", lv = 30, exp = ExpSheet.sheet.GetItem(30).char_exp, skill_lv_0 = 1 }, false);
        UnityEngine.Random.InitState(21);
        lobby.OnClickFloor();
        Play.Shown<PopupTowerEnter>().OnClickEnter();
        var end = Ended("titan_top/setTitanTopEnd", ReefScene.TOWER_LOBBY);
        var start = server.api.Received("titan_top/setTitanTopStart").Single();
        Assert.Equal("1", start["top_num"]);
        Assert.Equal("1", end["top_num"]);
        Assert.NotEqual("0", end["b_num"]);
        Assert.Equal("0", end["p_idx"]);
        Assert.Equal("2", end["status"]);
        // The lobby reads the tower again: the floor won opens the next.
        TowerLobby again = Play.Shown<TowerLobby>();
        Assert.True(Play.Until(() => again.tower != null), Errors());
        Assert.Equal(2, again.tower.data.no);
        Play.Back();
    }

    [Fact]
    public void J50_AnEmptyTowerPartyIsRefused()
    {
        TowerLobby lobby = TowerLobby();
        Reef.user.towerParty.PopMember(0);
        lobby.OnClickFloor();
        Play.Shown<PopupTowerEnter>().OnClickEnter();
        Play.Shown<ToastMessage2>();
        Play.Until(() => false, 60);
        Assert.Empty(server.api.Received("titan_top/setTitanTopStart"));
        Assert.NotNull(UnityEngine.Object.FindObjectOfType<PopupTowerEnter>());
    }

    [Fact]
    public void J51_ColosseumRivalIsFoughtToItsEndAndBack()
    {
        BattleMenu("gladiator").OnClickColosseum();
        ColosseumLobby lobby = Play.Shown<ColosseumLobby>();
        // The player's rank and the class's ranking, as the stand-in server answers them.
        Assert.True(Play.Until(() => lobby.rankText.text == "100"), Errors());
        Assert.Equal("Rival", lobby.ranking.Single().name);
        lobby.OnClickMatching();
        Assert.True(Play.Until(() => lobby.rival != null), Errors());
        Assert.Equal("100000", server.api.Received("colosseum/getColosseumTargetInfo").Single()["target_u_num"]);
        Assert.Equal("Rival", lobby.rivalText.text);
        Assert.Equal(1, lobby.rival.party.count);
        lobby.OnClickStart();
        var end = Ended("colosseum/setColosseumEnd", ReefScene.COLOSSEUM_LOBBY);
        Assert.Equal("1", server.api.Received("colosseum/setColosseumStart").Single()["colosseum_class"]);
        Assert.Contains(end["status"], new[] { "2", "3" });
        Play.Back();
    }

    [Fact]
    public void J51_NoRivalAndAnEmptyPartyAreRefused()
    {
        BattleMenu("unmatched").OnClickColosseum();
        ColosseumLobby lobby = Play.Shown<ColosseumLobby>();
        Assert.True(Play.Until(() => lobby.rankText.text == "100"), Errors());
        lobby.OnClickStart();
        lobby.OnClickMatching();
        Assert.True(Play.Until(() => lobby.rival != null), Errors());
        Reef.user.colosseumParty.PopMember(0);
        lobby.OnClickStart();
        Play.Shown<ToastMessage2>();
        Play.Until(() => false, 60);
        Assert.Empty(server.api.Received("colosseum/setColosseumStart"));
        Assert.Equal(ReefScene.COLOSSEUM_LOBBY, SceneManager.GetActiveScene().name);
    }
}
