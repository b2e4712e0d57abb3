using System;
using System.Collections;
using System.IO;
using System.Linq;
using Galrarel;
using StandIn;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The battle modes (issue 9): each from its lobby or popup handler, as a tap calls it, through its battle scene to the
// end request the stand-in server receives.
[Collection("engine")]
public class ModeTests : IDisposable
{
    readonly StandInServer server;

    public ModeTests()
    {
        string data = Play.Fresh();
        server = Play.Server();
        Resources.Load<ReefSettings>("ReefSettings").__devServerUri = server.serverUri;
        Reef.Initialize();
        Reef.CleanUser();
        Reef.user.account.unum = "900001";
        server.accounts.Add(new IssuedAccount { unum = "900001", id = "ID", pw = "PW", nname = "kai" });
        PatchServer.uri = server.patchServerUri;
        LocalPath.path = data;
        DBPath.path = Path.Combine(Play.root, "src");
        ReefPrefs.battleAuto = true;
        for (int i = 0; i < 100; i++) Locker.Release();
        Run(Load());
        foreach (string no in new[] { "1021", "1051" })
            Reef.user.AddorUpdateCharacter(new CharacterResponse { char_no = no, lv = 30, exp = ExpSheet.sheet.GetItem(30).char_exp, skill_lv_0 = 1 });
        Reef.user.parties.SetParty(new PartyResponse { p_idx = 0, set = 1, char_no_0 = "1021", char_no_1 = "1051", status = PartyStatus.OPEN });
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
        foreach (IDataBox sheet in new IDataBox[] { ConditionSheet.sheet, ItemSheet.sheet, CharacterSheet.sheet, CharacterDetailSheet.sheet,
            SkillSheet.sheet, SkillDetailSheet.sheet, ExpSheet.sheet, RankInfoSheet.sheet, MapSheet.sheet, PenaltySheet.sheet,
            FixMonGroupSheet.sheet, FixItemRewardSheet.sheet, WeekSheet.sheet, WeekDungeonSheet.sheet, WeekMonGroupSheet.sheet,
            SpecialDungeonSheet.sheet, SpecialMonGroupSheet.sheet, TowerSheet.sheet })
        {
            yield return sheet.Load(helper);
            sheet.Init();
        }
        yield return AssetBundleManager.Initialize(false);
        yield return ImagePool.Prepare();
        yield return ModelPool.Prepare();
    }

    static void Run(IEnumerator routine)
    {
        bool done = false;
        CoroutineRunner.Start(routine, () => done = true);
        Assert.True(Play.Until(() => done), "timed out");
    }

    static T Find<T>() where T : UnityEngine.Object
    {
        T found = null;
        Assert.True(Play.Until(() => (found = UnityEngine.Object.FindObjectOfType<T>()) != null, 5000),
            typeof(T).Name + "\n" + string.Join("\n", EngineLoop.exceptions));
        return found;
    }

    // The end request with the result; then a tap on the result screen goes back to the mode's lobby.
    void Ended(string target, string status, string lobby)
    {
        Assert.True(Play.Until(() => server.api.Received(target).Count > 0, 30000), target + "\n" + string.Join("\n", EngineLoop.exceptions));
        Assert.Equal(status, server.api.Received(target).Last().query["status"]);
        BattleResultUI result = null;
        Assert.True(Play.Until(() => (result = UnityEngine.Object.FindObjectOfType<BattleResultUI>()) != null));
        result.OnClickOk();
        Assert.True(Play.Until(() => SceneManager.GetActiveScene().name == lobby && UnityEngine.Object.FindObjectOfType<BattleResultUI>() == null));
    }

    // The tower's lobby and battle are not in src (nothing calls SetTowerBattleStart/End): its entry popup hands
    // on to onEnter only with a party, else it stays with a toast.
    [Fact]
    public void J50_TowerEnterGoesOnOnlyWithAParty()
    {
        var toast = new GameObject("toast").AddComponent<Toast>();
        toast.pref = new GameObject("toast message").AddComponent<ToastMessage2>();
        new GameObject("party").AddComponent<UIParty>();
        new GameObject("rank").AddComponent<UIStar>();
        new GameObject("penalty").AddComponent<UIPenaltyInfo>();
        var tower = new Tower(TowerSheet.sheet.GetItem(1));
        int entered = 0;
        foreach (Party party in new[] { Reef.user.parties[0], Reef.user.towerParty })
        {
            var popup = PopupTowerEnter.Show(tower, party);
            popup.onEnter = () => entered++;
            popup.OnClickEnter();
            Assert.Equal(1, entered);
            Assert.Equal(party.memberCount > 0, toast.GetComponentInChildren<ToastMessage2>() == null);
        }
    }

    // No colosseum lobby or battle is in src (nothing calls the match's start or end): its requests alone, the end
    // naming the battle the start opened, with the result as the server's status.
    [Fact]
    public void J51_ColosseumEndNamesTheStartedBattleAndItsResult()
    {
        var start = Reef.SetColosseumBattleStart(1);
        Assert.True(Play.Until(() => start.isDone) && !start.isError);
        var info = new ColosseumBattleInfo { b_num = start.response.b_num, result = BattleResultType.Lose };
        var end = Reef.SetColosseumBattleEnd(info);
        Assert.True(Play.Until(() => end.isDone) && !end.isError);
        var sent = server.api.Received("colosseum/setColosseumEnd").Last();
        Assert.Equal(start.response.b_num.ToString(), sent["b_num"]);
        Assert.Equal("3", sent["status"]);
    }

    // No world boss scene is in src; of its rules the battle keeps one: giving up a world boss counts as a win.
    [Theory]
    [InlineData(BattleKind.WorldBoss, BattleResultType.Win)]
    [InlineData(BattleKind.Tower, BattleResultType.Giveup)]
    public void J54_GivingUpAWorldBossCountsAsAWin(BattleKind kind, BattleResultType result)
    {
        var battle = new GameObject("battle").AddComponent<BattleManager>();
        battle.info = new BattleInfo { kind = kind };
        battle.OnClickGiveup();
        Assert.Equal(result, battle.info.result);
        Assert.Equal(BattleState.EXIT, battle.state);
    }
}
