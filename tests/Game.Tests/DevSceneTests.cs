// The developers' scenes (J67-J72), each started from the host's scene table as pressing play on it does, against the
// stand-in server.
using System;
using System.Collections;
using Galrarel;
using StandIn;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[Collection("engine")]
public class DevSceneTests : IDisposable
{
    /// <summary>
    /// Set only by Open, so it stays null in a test that fails before opening a scene.
    /// </summary>
    StandInServer server;

    public void Dispose()
    {
        // The null check lets Dispose run after such a test; the engine is reset either way, after
        // the server stops.
        if (server != null) server.Stop();
        EngineLoop.Reset();
    }

    // A fresh engine, the settings pointed at the stand-in server, and the scene loaded.
    void Open(string scene)
    {
        // The engine is made fresh before the server starts and the settings change, and the scene
        // loads last, so it finds both addresses already set.
        Play.Fresh();
        server = Play.Server();
        var settings = Resources.Load<ReefSettings>("ReefSettings");
        // The main server address gets a trailing slash; the patch server address is used as it
        // stands.
        settings.__devServerUri = server.serverUri + "/";
        settings.__devPatchServerUri = server.patchServerUri;
        SceneManager.LoadScene(scene);
    }

    static bool Loaded(string scene)
    {
        // Unity returns an invalid scene for a name it doesn't know, whose isLoaded is false, so
        // this never throws.
        return SceneManager.GetSceneByName(scene).isLoaded;
    }

    [Fact]
    public void J67_SandboxFightsToTheEndAndStartsAgain()
    {
        Open("battle sandbox");
        ReefPrefs.battleAuto = true;
        var sandbox = Play.Shown<TestBattleManager>();
        // The battle gets up to 20000 frames to reach EXIT, and its end must leave one whole side
        // dead.
        Assert.True(Play.Until(() => sandbox.stateValue == BattleState.EXIT, 20000), "exit");
        Assert.True(sandbox.ally.players.TrueForAll(p => p.isDead) || sandbox.enemy.players.TrueForAll(p => p.isDead));
        // After EXIT, the sandbox must go back to INIT within 600 frames.
        Assert.True(Play.Until(() => sandbox.stateValue == BattleState.INIT, 600), "again");
    }

    [Fact]
    public void J68_FactoryMakesTheSelectedCharacterAndPlaysAnAttack()
    {
        Open("factory");
        var factory = Play.Shown<FactoryManager>();
        Assert.True(Play.Until(() => factory.characterDB != null), "tables");
        // The character list has one option for each row of the loaded character table.
        Assert.Equal(factory.characterDB.Count, factory.charListUI.list.options.Count);
        factory.MakeCharacter();
        Assert.True(Play.Until(() => factory.character != null && factory.effects != null && factory.effects.Count > 0), "character");
        Assert.Equal("1021", factory.character.unit.data.no);
        factory.Attack(1);
        Assert.Equal(103, factory.character.animator.GetInteger("State"));
        Assert.Equal(1, factory.character.animator.GetInteger("ChainNumber"));
        Assert.Equal("Attack 1\n", factory.desc.text);
        // a second character, picked from the list as a tap opens it
        var tap = new UnityEngine.EventSystems.PointerEventData();
        // The tap goes to the list and then to its UI, as a click would, and two frames pass
        // before item 1 is picked.
        factory.charListUI.list.OnPointerClick(tap);
        factory.charListUI.OnPointerClick(tap);
        EngineLoop.RunFrames(2);
        factory.charListUI.list.OnSelectItem(1);
        factory.MakeCharacter();
        // The expected character number is the option text up to its first space, so an option
        // such as "1031 x" gives "1031".
        string second = factory.charListUI.list.options[1].text.Split(' ')[0];
        Assert.True(Play.Until(() => factory.character != null && factory.character.unit.data.no == second), "second character");
    }

    [Fact]
    public void J69_ViewerLoadsAMapAndItsCharacterIdles()
    {
        Open("character viewer");
        var viewer = Play.Shown<CharacterViewerManager>();
        // Waits for the camera to follow the shown character and for the map scene, whose name
        // ends in "_01", to become active.
        Assert.True(Play.Until(() => viewer.cam.player == viewer.character && SceneManager.GetActiveScene().name.EndsWith("_01")), "map");
        Assert.Equal(2, viewer.character.GetComponent<Animator>().GetInteger("State"));
        // the camera goes to its place by its player, its distance away
        Assert.True(Play.Until(() => Mathf.Abs(Vector3.Distance(viewer.cam.transform.position, viewer.character.transform.position) - viewer.cam.distance) < 0.1f), "camera at its player");
        viewer.Die();
        Assert.Equal(204, viewer.character.GetComponent<Animator>().GetInteger("State"));
    }

    [Fact]
    public void J70_MapTesterLoadsTheMapAndRemovesItsBundle()
    {
        Open("map tester");
        // AssetBundleManager's private static field bundles is read through reflection, as an
        // IDictionary keyed by bundle path.
        var bundles = typeof(AssetBundleManager).GetField("bundles", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
        Func<bool> held = () => ((IDictionary)bundles.GetValue(null)).Contains("maps/world01_field01_map01");
        Assert.True(Play.Until(() => Loaded("world01_field01_map01")), "map");
        Assert.True(System.IO.File.Exists(System.IO.Path.Combine(LocalPath.path, "maps/world01_field01_map01")), "from the patch server");
        // Once the map is loaded, its bundle must leave that dictionary within 30 frames.
        Assert.True(Play.Until(() => !held(), 30), "bundle removed");
    }

    [Fact]
    public void J71_PatchTesterPatchesThenLoadsTheNextScene()
    {
        Open("patch tester");
        var tester = Play.Shown<PatchTester>();
        Assert.True(Play.Until(() => Loaded("map tester")), "next scene");
        // total > 0 rules out an empty patch list passing as current == total.
        Assert.True(tester.patcher.total > 0 && tester.patcher.current == tester.patcher.total && !tester.patcher.isError);
        Assert.True(System.IO.File.Exists(System.IO.Path.Combine(LocalPath.path, "s/bg")), "downloaded");
    }

    [Fact]
    public void J72_OpeningTestPlaysBothScenesInTurn()
    {
        Open("opening test");
        var opening = Play.Shown<OpeningTest>();
        // Neither scene is active at the start; scene1 plays first, and it has ended and been
        // turned off by the time scene2 is active.
        Assert.False(opening.scene1.gameObject.activeSelf || opening.scene2.gameObject.activeSelf);
        Assert.True(Play.Until(() => opening.scene1.gameObject.activeSelf), "scene1");
        Assert.False(opening.scene2.gameObject.activeSelf);
        Assert.True(Play.Until(() => opening.scene2.gameObject.activeSelf), "scene2");
        Assert.True(opening.scene1.wait.end && !opening.scene1.gameObject.activeSelf);
        Assert.True(Play.Until(() => opening.scene2.wait.end), "scene2 played");
    }
}
