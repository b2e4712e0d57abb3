using System;
using System.Collections.Generic;
using Galrarel;
using StandIn;
using UnityEngine;
using Xunit;

// A rule the battle jobs rest on, from the host's scenes: the story map's first area, as its tap plays it, with a
// main party whose skills carry options (the battle jobs themselves run in ModeJobTests).
[Collection("engine")]
public class BattleTests : IDisposable
{
    readonly StandInServer server;

    public BattleTests()
    {
        server = Play.Lobby("skills");
        GameString.Initialize();
    }

    public void Dispose()
    {
        server.Stop();
        EngineLoop.Reset();
    }

    // The main party: these heroes at level 30 (the exp table's last), rank SSR, with their second skills (which carry
    // the options), fighting on their own.
    static void Party(params string[] nos)
    {
        var party = Reef.user.parties.mainParty;
        for (int i = 0; i < nos.Length; i++)
        {
            Reef.user.AddorUpdateCharacter(new CharacterResponse { char_no = nos[i], rank = RankType.SSR, lv = 30, exp = ExpSheet.sheet.GetItem(30).char_exp, skill_lv_0 = 1, skill_lv_1 = 1 }, false);
            party.SetMember(i, nos[i]);
        }
        ReefPrefs.battleAuto = true;
        UnityEngine.Random.InitState(11);
    }

    // The first area of the story map, through the battle menu's story button and the map's taps.
    static AreaScene FirstArea()
    {
        Play.Shown<Menu>().OnClickBattle();
        Play.Shown<PopupMenuContents>().OnClickStory();
        Play.Shown<PopupWorldSelect>().OnSelectWorld(Reef.user.record.GetWorld("101"));
        var fields = Play.Shown<PopupFieldSelect>();
        Assert.True(Play.Until(() => fields.IsInited() && GameObject.Find("(dont destroy) locker") == null));
        fields.OnSelectField(Reef.user.record.GetFieldList("101")[0]);
        Play.Shown<PopupAreaSelect>().OnSelectArea(0);
        return Play.Shown<AreaScene>(3000);
    }

    [Fact]
    public void SkillOptionsDebuffHealAndRaiseAsTheirClassesSay()
    {
        Party("1051", "1061", "1071", "1021", "1031");
        var area = FirstArea();
        // The fourth hero comes hurt, the fifth fallen, into the area's battles.
        area.members[3].hp = 10;
        area.members[4].hp = 0;

        BattlePlayer hurt = null, fallen = null;
        Assert.True(Play.Until(() =>
        {
            var battle = BattleManager.me;
            if (battle == null || battle.ally == null || battle.state < BattleState.WAVE_START) return false;
            hurt = battle.ally.players[3];
            fallen = battle.ally.players[4];
            bool debuffed = false;
            foreach (BattlePlayer e in battle.enemy.players) debuffed |= e.stat.changer.atk < 0f;
            return debuffed && hurt.hp > 10 && !fallen.isDead;
        }, 20000));
        // Option_12002 takes 0.2 off the atk changer; Option_13005 raises with half the hp max.
        foreach (BattlePlayer e in BattleManager.me.enemy.players)
            if (e.stat.changer.atk < 0f) Assert.Equal(-0.2f, e.stat.changer.atk, 3);
        Assert.Equal(fallen.stat.hpMax / 2, fallen.hp);
    }
}
