// The story map and the story areas (issue 9): from the lobby's shortcut to the map, through the world, field and area
// popups' handlers as a tap calls them, to the area scene, its field and battles, and the clear, on the engine's
// frame loop against the stand-in server.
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

    // A new player who has taken the opening battle's card, through "01 init" (login, the tables, the player's data)
    // to the lobby.
    public AreaTests()
    {
        string data = Play.Fresh();
        server = Play.Server();
        var settings = Resources.Load<ReefSettings>("ReefSettings");
        settings.__devServerUri = server.serverUri + "/";
        settings.__devPatchServerUri = server.patchServerUri;
        PatchServer.uri = server.patchServerUri;
        LocalPath.path = data;
        DBPath.path = System.IO.Path.Combine(Play.root, "src");
        Reef.Initialize();
        Reef.CleanUser();
        new GameObject("push").AddComponent<RemoteNotification>();
        var signup = Reef.AddUser("walker");
        Assert.True(Play.Until(() => signup.isDone) && !signup.isError, "sign-up");
        var card = Reef.GetCardStartBattle("1021");
        Assert.True(Play.Until(() => card.isDone) && !card.isError, "card");
        // The patch scene's part: the bundle list.
        bool listed = false;
        CoroutineRunner.Start(AssetBundleManager.Initialize(false), () => listed = true);
        Assert.True(Play.Until(() => listed), "bundles");
        SceneManager.LoadScene(ReefScene.INIT);
        Assert.True(Play.Until(() => Active == ReefScene.LOBBY, 6000), "lobby");
    }

    public void Dispose()
    {
        server.Stop();
        EngineLoop.Reset();
    }

    static string Active { get { return SceneManager.GetActiveScene().name; } }

    bool Sent(string target, string key, string value)
    {
        return server.api.Received(target).Any(r => r[key] == value && r["status"] != "0");
    }

    static bool Locked { get { return GameObject.Find("(dont destroy) locker") != null; } }

    static T Shown<T>() where T : Component
    {
        T found = null;
        Assert.True(Play.Until(() => (found = UnityEngine.Object.FindObjectOfType<T>()) != null, 600), typeof(T).Name);
        return found;
    }

    [Fact]
    public void J20_TheMapOpensWhatIsDueAndATapPlaysAnArea()
    {
        // A player at level 10 who has ended the first area: world 102, field 10102 and its area are due to open.
        var record = Reef.user.record;
        Reef.user.level = 10;
        record.GetArea("1010101").endCount = 1;

        Shortcut.TakeShortcut(ShortcutType.AREA);
        var worlds = Shown<PopupWorldSelect>();
        Assert.True(Play.Until(() => Sent("world/setWorldInfo", "wno", "102") && record.GetWorld("102").isOpen));

        worlds.OnSelectWorld(record.GetWorld("101"));
        var fields = Shown<PopupFieldSelect>();
        Assert.True(Play.Until(() => Sent("field/setFieldInfo", "fno", "10102") && record.GetFieldList("101")[1].isOpen));
        Assert.True(Play.Until(() => fields.IsInited() && !Locked));

        // The field just opened: its first area is opened in turn, and a tap plays it.
        var area = record.GetArea("1010201");
        fields.OnSelectField(record.GetFieldList("101")[1]);
        var areas = Shown<PopupAreaSelect>();
        Assert.True(Play.Until(() => Sent("area/setAreaInfo", "ano", "1010201") && area.status == AreaStatus.Open));
        areas.OnSelectArea(0);
        Assert.True(Play.Until(() => Sent("area/setAreaStart", "ano", "1010201")));
        var scene = Shown<AreaScene>();
        Assert.True(Play.Until(() => scene.stateValue == AreaState.Field && FieldManager.me != null));
        Assert.Same(area, AreaScene.area);
    }

    [Fact]
    public void J21_TheAreaWalksItsCellsFightsAndEndsCleared()
    {
        // The party's hero at level 20, fighting on its own; the field walks on by itself too.
        Reef.user.AddorUpdateCharacter(new CharacterResponse { char_no = "1021", lv = 20, exp = ExpSheet.sheet.GetItem(20).char_exp, skill_lv_0 = 1 }, false);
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
        // The clear popup's ok goes back to the story map.
        clear.OnClickOk();
        Assert.True(Play.Until(() => Active == ReefScene.SELECT));
        Shown<PopupWorldSelect>();
    }
}
