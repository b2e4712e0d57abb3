// The story areas (issue 9; the map's popups are in ModeJobTests): an area as its tap plays it, its field and
// battles, and the clear, on the engine's frame loop against the stand-in server.
using System;
using System.Linq;
using Galrarel;
using StandIn;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[Collection("engine")]
public class AreaTests : IDisposable
{
    readonly StandInServer server;

    // A new player in the lobby (Play.Lobby).
    public AreaTests()
    {
        server = Play.Lobby("walker");
    }

    public void Dispose()
    {
        server.Stop();
        EngineLoop.Reset();
    }

    static string Active { get { return SceneManager.GetActiveScene().name; } }

    static T Shown<T>() where T : Component
    {
        return Play.Shown<T>();
    }

    [Fact]
    public void J21_TheAreaWalksItsCellsFightsAndEndsCleared()
    {
        // The party's hero at level 30, fighting on its own; the field walks on by itself too.
        Reef.user.AddorUpdateCharacter(new CharacterResponse { char_no = "1021", lv = 30, exp = ExpSheet.sheet.GetItem(30).char_exp, skill_lv_0 = 1 }, false);
        ReefPrefs.battleAuto = true;
        UnityEngine.Random.InitState(21);
        var area = Reef.user.record.GetArea("1010101");
        AreaScene.Play(area);

        var cells = new System.Collections.Generic.HashSet<int>();
        int battles = 0;
        bool inBattle = false;
        Assert.True(Play.Until(() =>
        {
            var field = FieldManager.me;
            if (field != null && field.isActiveAndEnabled) cells.Add(field.currentCellNo);
            if (inBattle != (BattleManager.me != null)) { inBattle = !inBattle; if (inBattle) battles++; }
            return server.api.Received("area/setAreaEnd").Any();
        }, 20000));
        var end = server.api.Received("area/setAreaEnd").Single();
        Assert.Equal("1010101", end["ano"]);
        Assert.Equal(Enumerable.Range(0, area.CellCount), cells.OrderBy(c => c));
        Assert.Equal(area.CellCount - 1, battles);
        var clear = Shown<PopupItemResponseReward>();
        Assert.Equal(1, area.endCount);
        // The hero went from battle to battle with the hp it had left.
        var hero = Shown<AreaScene>().members.Single();
        Assert.InRange(hero.hp, 1, hero.stat.hpMax - 1);
        // The clear popup's ok goes back to the story map.
        clear.OnClickOk();
        Assert.True(Play.Until(() => Active == ReefScene.SELECT));
        Shown<PopupWorldSelect>();
    }
}
