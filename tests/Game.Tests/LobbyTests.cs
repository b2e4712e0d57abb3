// The lobby (issue 9): the lobby's character viewer (J64; the gacha draw is in ModeJobTests), from a
// signed-up player whose heroes, parties and tables are loaded as the loading panel loads them, with the stand-in
// server and the bundles of its patch server.
using System;
using System.Collections;
using System.IO;
using System.Linq;
using Galrarel;
using StandIn;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[Collection("engine")]
public class LobbyTests : IDisposable
{
    readonly StandInServer server;

    public LobbyTests()
    {
        string data = Play.Fresh();
        server = Play.Server();
        Resources.Load<ReefSettings>("ReefSettings").__devServerUri = server.serverUri;
        PatchServer.uri = server.patchServerUri;
        LocalPath.path = data;
        DBPath.path = Path.Combine(Play.root, "src");
        Reef.Initialize();
        Reef.CleanUser();
        new GameObject("push").AddComponent<RemoteNotification>();
        bool done = false;
        CoroutineRunner.Start(Load(), () => done = true);
        Assert.True(Play.Until(() => done), "tables, bundles and the player");
    }

    public void Dispose()
    {
        server.Stop();
        EngineLoop.Reset();
    }

    static IEnumerator Load()
    {
        var helper = new DBHelper();
        yield return helper.Initialize();
        foreach (IDataBox sheet in new IDataBox[] { ItemSheet.sheet, CharacterSheet.sheet, CharacterDetailSheet.sheet,
            ExpSheet.sheet, RankInfoSheet.sheet })
        {
            yield return sheet.Load(helper);
            sheet.Init();
        }
        yield return AssetBundleManager.Initialize(false);
        yield return ImagePool.Prepare();
        yield return ModelPool.Prepare();
        yield return Reef.AddUser("tester");
        yield return Reef.GetCharacters();
        yield return Reef.GetParties();
    }

    static T Shown<T>() where T : Component
    {
        return UnityEngine.Object.FindObjectOfType<T>();
    }

    static void Lobby()
    {
        SceneManager.LoadScene(ReefScene.NEWCHAR);
        Assert.True(Play.Until(() => Shown<LobbyScene>() != null), "the lobby");
    }

    [Fact]
    public void J64_TheLobbyViewerSeatsTheMainPartysHeroes()
    {
        Party party = Reef.user.parties.mainParty;
        Assert.False(party.isEmpty);
        Lobby();
        var viewer = Shown<LobbyCharacterViewer>();
        Assert.True(Play.Until(() => viewer.seats.Count(s => s.GetComponentInChildren<UIPlayer>() != null) == party.memberCount), "the heroes");
        for (int i = 0; i < viewer.seats.Length; i++)
        {
            var hero = viewer.seats[i].GetComponentInChildren<UIPlayer>();
            Assert.Equal(party[i] != null, hero != null);
            if (hero != null) Assert.StartsWith(party[i].data.model_01, hero.name);
        }

        // The focus on the first seat: the camera moves and narrows to it, and the hero's info replaces the menus.
        viewer.focus[0].position = new Vector3(1, 2, 3);
        viewer.MoveCamToTarget(0);
        Assert.True(Play.Until(() => !viewer.IsLock), "the camera move");
        Assert.Equal(viewer.focus[0].position, viewer.cam.transform.position);
        Assert.Equal(viewer.focusFOV, viewer.cam.fieldOfView);
        Assert.True(viewer.scene.characterInfo.activeSelf);
        Assert.False(viewer.scene.lobbyUI.activeSelf);
    }
}
