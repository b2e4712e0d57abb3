using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Galrarel;
using StandIn;
using UnityEngine;
using Xunit;

// Battles through BattleManager's own states on the engine's frame loop, with the tables of src/DB and the
// bundles of the stand-in patch server. The other battle jobs run from the host's area in ModeJobTests; the skill
// options need heroes whose model bundles the stand-in patch lacks, which an area's field cannot show yet.
[Collection("engine")]
public class BattleTests : IDisposable
{
    readonly StandInServer server;
    readonly HashSet<BattleState> seen = new HashSet<BattleState>();

    public BattleTests()
    {
        string data = Play.Fresh();
        server = Play.Server();
        Resources.Load<ReefSettings>("ReefSettings").__devServerUri = server.serverUri;
        Reef.Initialize();
        Reef.CleanUser();
        PatchServer.uri = server.patchServerUri;
        LocalPath.path = data;
        DBPath.path = Path.Combine(Play.root, "src");
        ReefPrefs.battleAuto = true;
        new GameObject("screen").AddComponent<ReefScreen>();
        // The popups' parts are found among the objects already there.
        new GameObject("cover").AddComponent<UICover>();
        new GameObject("toggle").AddComponent<UIToggle>();
        new GameObject("exit popup").AddComponent<StartBattleExit>();
        new GameObject("system layer").AddComponent<SystemLayer>();
        UnityEngine.Random.InitState(11);
        bool done = false;
        CoroutineRunner.Start(Load(() => done = true));
        Assert.True(Play.Until(() => done), "tables and bundles");
    }

    public void Dispose()
    {
        server.Stop();
        EngineLoop.Reset();
    }

    static IEnumerator Load(Action done)
    {
        var helper = new DBHelper();
        yield return helper.Initialize();
        // Conditions first: a skill's options look their condition up as its row is read.
        foreach (IDataBox sheet in new IDataBox[] { ConditionSheet.sheet, CharacterSheet.sheet, CharacterDetailSheet.sheet,
            SkillSheet.sheet, SkillDetailSheet.sheet, ExpSheet.sheet, RankInfoSheet.sheet, MapSheet.sheet })
        {
            yield return sheet.Load(helper);
            sheet.Init();
        }
        yield return AssetBundleManager.Initialize(false);
        yield return ImagePool.Prepare();
        yield return ModelPool.Prepare();
        done();
    }

    // A battle manager of type T with its UI, skill cut-in and wave effect; its object wakes when started.
    static T NewBattle<T>(Action<T> setup = null) where T : BattleManager
    {
        return NewBattle<T, BattleUI>(setup);
    }

    static T NewBattle<T, U>(Action<T> setup) where T : BattleManager where U : BattleUI
    {
        var go = new GameObject("battle");
        go.SetActive(false);
        T battle = go.AddComponent<T>();
        battle.mainUI = new GameObject("battle ui").AddComponent<U>();
        var cut = new GameObject("skill effect");
        cut.SetActive(false);
        battle.skillEffect = cut.AddComponent<BattleSkillEffect>();
        battle.skillEffect.illust = cut.AddComponent<ImageWithAlpha>();
        battle.skillEffect.motion = cut.AddComponent<UIMotion>();
        battle.waveEffectPref = new GameObject("wave effect");
        if (setup != null) setup(battle);
        go.SetActive(true);
        return battle;
    }

    static BattleManager Story(BattleParty heroes, BattleParty monsters)
    {
        BattleManager battle = NewBattle<BattleManager>();
        // The area that holds the battle, asleep: only what the battle reads of it.
        var area = new GameObject("area");
        area.SetActive(false);
        battle.area = area.AddComponent<AreaScene>();
        var info = new BattleInfo();
        info.team.Add(heroes);
        info.enemy.Add(monsters);
        battle.Init(info);
        return battle;
    }

    static BattleParty Heroes(int level, params string[] nos)
    {
        var list = new List<FieldCharacter>();
        foreach (string no in nos) list.Add(new FieldCharacter(new Character(CharacterSheet.sheet.GetItem(no), RankType.SSR, level), null));
        return new BattleParty(list);
    }

    static BattleParty Monsters(int level, params string[] nos)
    {
        var list = new List<FieldEnemy>();
        foreach (string no in nos) list.Add(new FieldEnemy(new Enemy(CharacterSheet.sheet.GetItem(no), level)));
        return new BattleParty(list);
    }

    bool Until(BattleManager battle, Func<bool> done, int frames = 20000)
    {
        return Play.Until(() => { seen.Add(battle.state); return done(); }, frames);
    }

    [Fact]
    public void SkillOptionsDebuffHealAndRaiseAsTheirClassesSay()
    {
        BattleParty heroes = Heroes(50, "1051", "1061", "1071", "1021", "1031");
        heroes[3].hp = 10;
        heroes[4].hp = 0;
        BattleManager battle = Story(heroes, Monsters(50, "2041", "2051"));

        BattlePlayer hurt = null, fallen = null;
        Assert.True(Until(battle, () =>
        {
            if (battle.ally == null || battle.state < BattleState.WAVE_START) return false;
            hurt = battle.ally.players[3];
            fallen = battle.ally.players[4];
            bool debuffed = false;
            foreach (BattlePlayer e in battle.enemy.players) debuffed |= e.stat.changer.atk < 0f;
            return debuffed && hurt.hp > 10 && !fallen.isDead;
        }));
        // Option_12002 takes 0.2 off the atk changer; Option_13005 raises with half the hp max.
        foreach (BattlePlayer e in battle.enemy.players)
            if (e.stat.changer.atk < 0f) Assert.Equal(-0.2f, e.stat.changer.atk, 3);
        Assert.Equal(fallen.stat.hpMax / 2, fallen.hp);
    }
}
