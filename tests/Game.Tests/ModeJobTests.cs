// The opening battle, the story map, the tutorial, relay quests, gacha, training and the week and special dungeons,
// from the host's scenes, through the lobby's menus and the screens' handlers as a tap calls them.
using System;
using System.Linq;
using Galrarel;
using StandIn;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[Collection("engine")]
public class ModeJobTests : IDisposable
{
    readonly StandInServer server;

    public ModeJobTests()
    {
        server = Play.Lobby("mode");
        // The string tables, as GameStarter loads them at the program's start.
        GameString.Initialize();
    }

    public void Dispose()
    {
        server.Stop();
        EngineLoop.Reset();
    }

    static string Active { get { return SceneManager.GetActiveScene().name; } }

    static string Errors { get { return string.Join("\n", EngineLoop.exceptions.Select(e => e.ToString()).Where(e => !e.Contains("AssetBundleObserver")).Distinct().Take(3)); } }

    // The lobby's battle menu, as its button opens it.
    static PopupMenuContents BattleMenu()
    {
        Play.Shown<Menu>().OnClickBattle();
        return Play.Shown<PopupMenuContents>();
    }

    // The player's hero strong enough to win, fighting on its own.
    static void Strong()
    {
        Reef.user.AddorUpdateCharacter(new CharacterResponse { char_no = "1021", lv = 30, exp = ExpSheet.sheet.GetItem(30).char_exp, skill_lv_0 = 1 }, false);
        ReefPrefs.battleAuto = true;
        UnityEngine.Random.InitState(21);
    }

    // The battle's end request, then a tap on the result screen goes back to the mode's lobby.
    void Ended(string target, string lobby)
    {
        Assert.True(Play.Until(() => server.api.Received(target).Count > 0, 30000), target + "\n" + Errors);
        Assert.Equal("2", server.api.Received(target).Last()["status"]);
        var result = Play.Shown<BattleResultUI>(3000);
        result.OnClickOk();
        Assert.True(Play.Until(() => Active == lobby && UnityEngine.Object.FindObjectOfType<BattleResultUI>() == null), Errors);
    }

    // The opening battle's cut-in waits hidden until the rare hero's special shows it.
    [Fact]
    public void J19_OpeningBattleWithARareHeroShowsItsCutInReachesItsEndAndGetsItsCard()
    {
        SceneManager.LoadScene(ReefScene.START_BATTLE);
        var battle = Play.Shown<StartBattleManager>();
        Assert.True(Play.Until(() => battle.state == BattleState.SELECTMEMBER, 6000), Errors);
        Assert.False(battle.skillEffect.gameObject.activeSelf);
        Play.Shown<StartBattleUI>().OnSelectCharacter("1031");
        Assert.True(Play.Until(() => battle.skillEffect.gameObject.activeSelf, 30000), battle.state + "\n" + Errors);
        Assert.True(Play.Until(() => battle.state == BattleState.EXIT, 30000), battle.state + "\n" + Errors);
        // Its special's cut-in showed the frame of its rarity (2).
        Assert.Same(battle.skillEffect.frames[1], battle.skillEffect.frame.sprite);
        Play.Shown<StartBattleExit>().OnClickOk();
        Assert.True(Play.Until(() => server.api.Received("init/setGameInfo").Any(r => r["start_step"] == "3" && r["char_no"] == "1031")), Errors);
        // Its card makes the hero the player's, shown on the way to the lobby; the next login's lobby has it in the
        // main party.
        Play.Shown<PopupNewCharacter>(3000).OnClose();
        Assert.True(Play.Until(() => Active == ReefScene.LOBBY), Errors);
        Assert.Equal("1031", server.api.Received("character/addCharInfo").Single()["char_no"]);
        Assert.NotNull(Reef.user.characters["1031"]);
        SceneManager.LoadScene(ReefScene.INIT);
        Assert.True(Play.Until(() => Active == ReefScene.LOBBY && Reef.user.parties.mainParty[0] == Reef.user.characters["1031"] && Reef.user.characters["1031"] != null, 6000), Errors);
    }

    // The story's first area, as its tap plays it, with the main party's hero at level (fighting on its own), its
    // field hp set by hp (null: full); returns its first battle once it is fighting.
    BattleManager AreaBattle(int level, Action<AreaScene> hp = null)
    {
        Reef.user.AddorUpdateCharacter(new CharacterResponse { char_no = "1021", lv = level, exp = ExpSheet.sheet.GetItem(level).char_exp, skill_lv_0 = 1 }, false);
        ReefPrefs.battleAuto = true;
        UnityEngine.Random.InitState(22);
        Play.FirstField().OnSelectArea(0);
        var scene = Play.Shown<AreaScene>(3000);
        if (hp != null) hp(scene);
        BattleManager battle = null;
        Assert.True(Play.Until(() => (battle = BattleManager.me) != null && battle.state >= BattleState.WAVE_START, 20000), Errors);
        return battle;
    }

    bool Until(BattleManager battle, Func<bool> done, int frames = 20000)
    {
        return Play.Until(() => { seen.Add(battle.state); return done(); }, frames);
    }

    readonly System.Collections.Generic.HashSet<BattleState> seen = new System.Collections.Generic.HashSet<BattleState>();

    [Fact]
    public void J22_AnAreaBattleIsWonWithDamageFromTheStats()
    {
        BattleManager battle = AreaBattle(30);
        // The first plain hit of an ally: atk times the skill's power, by the elements, cut by def.
        SkillAttackInfo hit = null;
        Assert.True(Until(battle, () =>
        {
            if (battle.state != BattleState.ACTION || !battle.turnPlayer.isAlly || !(battle.turnSkill is AttackSkill)) return false;
            hit = battle.turnSkill.attackInfo[0][1][0];
            return !hit.miss && hit.crit == 0;
        }), Errors);
        BattlePlayer from = hit.player, to = hit.target;
        float ele = 1f + Extension.GetEleAdvantage(hit.skill.ele, to.ele) * ReefDefine.ele_dmg;
        int expected = (int)(from.stat.atk * hit.skill.skill.power * ele * 100f / (100f + to.stat.def)) / hit.skill.GetRepeat(1);
        Assert.Equal(Math.Max(1, expected), hit.damage);
        Assert.True(Until(battle, () => battle.state == BattleState.EXIT), Errors);
        Assert.Equal(BattleResultType.Win, battle.info.result);
        Assert.Subset(seen, new System.Collections.Generic.HashSet<BattleState> { BattleState.WIN, BattleState.RESULT, BattleState.EXIT });
    }

    [Fact]
    public void J23_AWipeIsContinuedWhenBoughtAndLostWhenRefused()
    {
        BattleManager battle = AreaBattle(1, scene => scene.members[0].hp = 1);
        Assert.True(Until(battle, () => battle.state == BattleState.CONTINUE_WAIT), Errors);
        var shop = Play.Shown<PopupChargeShop>();
        Assert.True(Play.Until(() => shop.IsInited()), Errors);
        shop.OnClickCharge(0);
        Assert.True(Until(battle, () => battle.state == BattleState.CHECK_ACTION && seen.Contains(BattleState.CONTINUE)), Errors);
        Assert.Contains(server.api.Received("shop/setBuyChargeItem"), r => r["shop_no"] == "90002");
        Assert.Single(battle.ally.livingPlayers);

        battle.ally.livingPlayers[0].hp = 1;
        Assert.True(Until(battle, () => battle.state == BattleState.CONTINUE_WAIT), Errors);
        Play.Shown<PopupChargeShop>().OnClickCancel();
        Assert.True(Until(battle, () => battle.state == BattleState.EXIT), Errors);
        Assert.Equal(BattleResultType.Lose, battle.info.result);
    }

    [Fact]
    public void J22_GivingUpFromThePauseEndsInGiveup()
    {
        BattleManager battle = AreaBattle(30);
        Assert.True(Until(battle, () => battle.state == BattleState.COMMAND), Errors);
        battle.pause = true;
        Assert.True(Until(battle, () => battle.state == BattleState.PAUSE), Errors);
        Play.Shown<PopupBattleOption>().onGiveup();
        Assert.True(Until(battle, () => battle.state == BattleState.EXIT), Errors);
        Assert.Contains(BattleState.GIVEUP, seen);
        Assert.Equal(BattleResultType.Giveup, battle.info.result);
    }

    // J20 and J21: the story map, then the area its tap plays, walked cell by cell to its clear.
    [Fact]
    public void J20_TheMapRefusesALockedAreaWithAToastAndPlaysAnOpenOneThroughItsCellsToItsClear()
    {
        Strong();
        var menu = BattleMenu();
        Assert.True(menu.battleMenu.activeSelf);
        Assert.False(menu.mainMenu.activeSelf || menu.shopMenu.activeSelf || menu.eventMenu.activeSelf || menu.eventMenu2.activeSelf || menu.memberMenu.activeSelf);
        menu.OnClose();

        var areas = Play.FirstField();
        areas.OnSelectArea(1);
        Assert.Equal(GameString.GetString("msg_openlimit"), Play.Shown<ToastMessage2>().GetComponentInChildren<TMPro.TextMeshProUGUI>().text);
        Assert.Empty(server.api.Received("area/setAreaStart"));
        var area = Reef.user.record.GetArea("1010101");
        // An empty main party, as a new account's first session has it, is refused before anything is sent.
        var lead = Reef.user.parties.mainParty.PopMember(0);
        areas.OnSelectArea(0);
        Assert.True(Play.Until(() => Toasted("msg_party_no_member")), Errors);
        Assert.Empty(server.api.Received("area/setAreaStart"));
        Reef.user.parties.mainParty.SetMember(0, lead);
        areas.OnSelectArea(0);
        Assert.True(Play.Until(() => server.api.Received("area/setAreaStart").Any(r => r["ano"] == "1010101")), Errors);
        Play.Shown<AreaScene>();

        // J21: the field walks on by itself, fighting each cell's battle.
        var cells = new System.Collections.Generic.HashSet<int>();
        int battles = 0;
        bool inBattle = false;
        Assert.True(Play.Until(() =>
        {
            var field = FieldManager.me;
            if (field != null && field.isActiveAndEnabled) cells.Add(field.currentCellNo);
            if (inBattle != (BattleManager.me != null)) { inBattle = !inBattle; if (inBattle) battles++; }
            return server.api.Received("area/setAreaEnd").Any();
        }, 20000), Errors);
        Assert.Equal("1010101", server.api.Received("area/setAreaEnd").Single()["ano"]);
        Assert.Equal(Enumerable.Range(0, area.CellCount), cells.OrderBy(c => c));
        Assert.Equal(area.CellCount - 1, battles);
        var clear = Play.Shown<PopupItemResponseReward>();
        Assert.Equal(1, area.endCount);
        // The hero went from battle to battle with the hp it had left.
        var hero = Play.Shown<AreaScene>().members.Single();
        Assert.InRange(hero.hp, 1, hero.stat.hpMax - 1);
        // The clear popup's ok goes back to the story map.
        clear.OnClickOk();
        Assert.True(Play.Until(() => Active == ReefScene.SELECT), Errors);
        Play.Shown<PopupWorldSelect>();
    }

    static bool Toasted(string key)
    {
        return UnityEngine.Object.FindObjectOfType<Toast>().GetComponentsInChildren<ToastMessage2>().Any(t => t.message == GameString.GetString(key));
    }

    // The tutorial's slots show their own steps: tutorial 0, the party, is being taught; the rank-up comes last.
    [Fact]
    public void J25_TutorialZeroIsShownAsCurrentAndCompletesItsStepsWithSetBeginnerAndShowsItsReward()
    {
        Play.Shown<Menu>().OnClickMenu();
        Play.Shown<PopupMenuContents>().OnClickTutorial();
        var tutorial = Play.Shown<PopupTutorial>();
        Assert.True(tutorial.slots[0].currentMark.activeSelf);
        Assert.True(tutorial.slots[7].lockMark.activeSelf && !tutorial.slots[7].currentMark.activeSelf);
        // Its opening dialogs, skipped; then the locker forces the steps.
        Assert.True(Play.Until(() =>
        {
            var dialog = UnityEngine.Object.FindObjectOfType<PopupDialog>();
            if (dialog != null) dialog.OnSkip();
            return Reef.user.tutorialMgr.isForce;
        }), Errors);
        tutorial.OnClickClose();
        for (int i = 0; i < 2; i++)
        {
            Play.Shown<Menu>().OnClickMember();
            Play.Shown<PopupMenuContents>().OnClickParty();
            var party = Play.Shown<PopupPartyInfo>();
            party.OnClickClose();
            Assert.True(Play.Until(() => party == null), Errors);
        }
        Assert.True(Play.Until(() => server.api.Received("quest/setBeginner").Count == 1), Errors);
        var reward = Play.Shown<PopupTutorialReward>();
        Assert.Equal(ItemSheet.sheet.GetItem("3001").displayName, reward.itemName.text);
        // Rewarded, the tutorial's second step is the one being taught.
        reward.OnClickClose();
        Play.Shown<Menu>().OnClickMenu();
        Play.Shown<PopupMenuContents>().OnClickTutorial();
        tutorial = Play.Shown<PopupTutorial>();
        Assert.True(tutorial.slots[1].currentMark.activeSelf && !tutorial.slots[0].currentMark.activeSelf);
    }

    [Fact]
    public void J26_AStoryBattleWinMovesRelayQuestOneAndItsRewardIsClaimed()
    {
        Strong();
        var relay = Reef.user.relayQuestMgr;
        Assert.Equal(0, relay.relay_quest_no);
        Play.FirstField().OnSelectArea(0);
        Assert.True(Play.Until(() => relay.IsClearRelayQuest(), 20000), Errors);

        // The area cleared, back to the lobby, where the menu opens the relay quests.
        Assert.True(Play.Until(() => server.api.Received("area/setAreaEnd").Any(), 20000), Errors);
        Play.Shown<PopupItemResponseReward>().OnClickOk();
        Play.Shown<PopupWorldSelect>(3000).OnClickGoLobby();
        Assert.True(Play.Until(() => Active == ReefScene.LOBBY, 6000), Errors);
        Play.Shown<Menu>().OnClickMenu();
        Play.Shown<PopupMenuContents>().OnClickRelayQuest();
        var popup = Play.Shown<PopupRelayQuest>();
        popup.slots[0].OnClick();
        Assert.True(Play.Until(() => relay.relay_quest_no == 1 && UnityEngine.Object.FindObjectOfType<PopupRelayQuestReward>() != null), Errors);
        Assert.Equal("1", server.api.Received("init/setGameInfo").Last()["relay_q_no"]);
        Assert.Equal(0, relay.relay_quest_progress);
    }

    // An achievement the server keeps is counted by a report and, once cleared, its reward is taken from its entry
    // on the navigation panel.
    [Fact]
    public void J26_AClearedAchievementsRewardIsTaken()
    {
        var info = Reef.GetAchieveInfo(1, 1, 1);
        Assert.True(Play.Until(() => info.isDone) && !info.isError);
        var mgr = Reef.user.achieveMgr;
        Reef.user.gameReporter.SetGameReport(GameReportType.BattleClear, 1);
        Assert.True(Play.Until(() => mgr.GetItem(1).isClear), Errors);
        Play.Shown<Menu>().OnClickNavigation();
        Play.Shown<PopupNavigation>().OnClickAchieve(1);
        Assert.True(Play.Until(() => mgr.GetItem(1).isRewarded), Errors);
        Assert.Equal("1", server.api.Received("quest/setAchieveReward").Single()["achieve"]);
    }

    // Every string table GameString loads is there in both languages, with the area clear's text and the rune set's name.
    [Fact]
    public void Texts_EveryStringTableIsThereWithTheKeysTheCodeReads()
    {
        foreach (string lang in new[] { "kr", "jp" })
            foreach (string table in new[] { "quest", "achieve", "penalty", "relay_quest", "area_mission", "rune_set", "plvup", "beginnerquest" })
                Assert.NotNull(Resources.Load<TextAsset>("strings/" + lang + "/" + table));
        Assert.True(GameString.HasString("msg_area_clear"));
        Assert.True(GameString.HasString(RunePetSheet.sheet.GetItem("1").name));
    }

    // The gacha's boxes, effects and skip wait hidden; a way's draw shows the box and effect it drops and pays its price;
    // the ten draw gives ten.
    [Fact]
    public void J46_AGachaWayDrawsForItsPriceShowingOnlyTheBoxItDrops()
    {
        Play.Shown<Menu>().OnClickShop();
        Play.Shown<PopupMenuContents>().OnClickGachaShop();
        var scene = Play.Shown<GachaScene>(3000);
        Assert.True(Play.Until(() => scene.gachaList.loaded && GachaScene.canEscape), Errors);
        Func<GameObject[]> shown = () => scene.boxes.Select(b => b.gameObject).Concat(scene.effects).Concat(new[] { scene.openEff, scene.skipBtn }).Where(o => o.activeSelf).ToArray();
        Assert.Empty(shown());
        int gold = Reef.user.gold;
        var way = scene.gachaList.GetDefaultItem();
        way.OnClickBuy();
        Assert.Equal(new[] { scene.boxes[scene.boxIdx].gameObject, scene.effects[scene.effIdx], scene.openEff }, shown());
        scene.OnClickSkip();
        Play.Shown<PopupGachaResult>(3000);
        var sent = server.api.Received("shop/setBuyShopGacha").Single();
        Assert.Equal(way.gachaNo.ToString(), sent["gacha_id"]);
        Assert.Equal(((int)way.priceType).ToString(), sent["money_type"]);
        Assert.Equal(gold - way.priceValue, Reef.user.gold);

        // The shop's second gacha, the ten draw, is a way of its own.
        Play.Shown<PopupGachaResult>().OnClickOk();
        Assert.True(Play.Until(() => scene.baseLayer.activeSelf), Errors);
        var ten = scene.gachaList.GetComponentsInChildren<UIGachaItem>().Single(w => w.gachaNo == 2);
        Reef.user.gold = gold = ten.priceValue;
        ten.OnClickBuy();
        scene.OnClickSkip();
        Assert.True(Play.Until(() => server.api.Received("shop/setBuyShopGacha").Count == 2), Errors);
        Assert.Equal(10, Play.Shown<PopupGachaResult>(3000).reward.i_list.Count);
        Assert.Equal("2", server.api.Received("shop/setBuyShopGacha").Last()["gacha_id"]);
        Assert.Equal(0, Reef.user.gold);
    }

    [Fact]
    public void J49_TrainingStartsWithThePickedHero()
    {
        BattleMenu().OnClickTraining();
        var popup = Play.Shown<PopupTraining>();
        popup.OnClickSlot(null);
        var selector = Play.Shown<PopupTrainingMemberSelector>();
        Assert.True(Play.Until(() => selector.IsInited()), Errors);
        selector.OnClickMember(Reef.user.characters.FindCharacter("1021"));
        selector.OnClickSelect();
        popup.OnClickStart();
        Assert.True(Play.Until(() => server.api.Received("training/setTrainingStart").Count > 0), Errors);
        var sent = server.api.Received("training/setTrainingStart").Single();
        Assert.Equal("1021", sent["char_no"]);
        Assert.Equal("1", sent["train_idx"]);
    }

    [Fact]
    public void J52_TheWeekLobbyShowsADaysDropsAndItsGateEntersTheBattleAndItsEndIsReported()
    {
        Strong();
        BattleMenu().OnClickWeekDungeon();
        var lobby = Play.Shown<WeekLobby>(3000);
        Assert.True(Play.Until(() => lobby.count > 0 && lobby.difficultyBtnList[0].activeSelf), Errors);
        // Today's slot is lit; a day's tap shows the fixed drops of the day's three dungeons, a list each (drop rows
        // 1-3: 6001, 3001, 6003 first).
        var today = lobby.list.GetComponentsInChildren<UIWeekSlot>().Single(s => (int)s.day == lobby.today);
        Assert.True(today.todayMark.activeSelf);
        today.OnClick();
        var rewards = Play.Shown<PopupWeekReward>();
        Assert.Equal(new[] { "6001", "3001", "6003" }, rewards.lists.Select(l => l.grid.GetSlot<UIItemDataSlot>(0).data.no));
        rewards.OnClickOk();
        lobby.OnClickDifficulty(1);
        // The party tab shows the main party's heroes; next picks the next party, which enter saves and sends.
        var gate = Play.Shown<PopupWeekGate>();
        var changer = ((UIWeekPartyInfo)gate.cParty).changer;
        Assert.Same(Reef.user.parties.mainParty[0], changer.seats[0].character);
        Assert.Equal(Party.MAX_MEMBER, changer.seats.Length);
        changer.OnNextParty();
        var next = Reef.user.parties[(Reef.user.parties.main_idx + 1) % Reef.user.parties.Count];
        gate.OnClickEnter();
        Assert.True(Play.Until(() => server.api.Received("party/setPartyInfo").Any()), Errors);
        Assert.Equal(next.idx.ToString(), server.api.Received("party/setPartyInfo").Last()["p_idx"]);
        Ended("week/setWeekEnd", ReefScene.WEEK_LOBBY);
    }

    // The week lobby from the battle menu, then its first difficulty's gate entered with the main party.
    static void EnterTheWeeksFirstDifficulty()
    {
        BattleMenu().OnClickWeekDungeon();
        var lobby = Play.Shown<WeekLobby>(3000);
        Assert.True(Play.Until(() => lobby.count > 0 && lobby.difficultyBtnList[0].activeSelf), Errors);
        lobby.OnClickDifficulty(1);
        Play.Shown<PopupWeekGate>().OnClickEnter();
    }

    // A refused start shows its alarm, whose OK goes back to the week lobby; no end is reported.
    [Fact]
    public void J52_ARefusedWeekStartsAlarmGoesBackToTheLobby()
    {
        server.api.errors["week/setWeekStart.php"] = "9999";
        EnterTheWeeksFirstDifficulty();
        Play.Shown<Alarm>(5000).OnClickOk();
        Assert.True(Play.Until(() => Active == ReefScene.WEEK_LOBBY), Errors);
        Assert.Empty(server.api.Received("week/setWeekEnd"));
    }

    // A refused end report shows its alarm and gives no week exp; its OK goes back to the week lobby.
    [Fact]
    public void J52_ARefusedWeekEndShowsItsAlarmAndGivesNoExp()
    {
        Strong();
        server.api.errors["week/setWeekEnd.php"] = "9999";
        EnterTheWeeksFirstDifficulty();
        Play.Shown<Alarm>(30000).OnClickOk();
        Assert.True(Play.Until(() => Active == ReefScene.WEEK_LOBBY), Errors);
        EngineLoop.RunFrames(120);
        Assert.DoesNotContain(server.api.Received("player/setPlayerExp"), r => r["type"] == ((int)PlayerExpType.WEEK_DUNGEON).ToString());
    }

    [Fact]
    public void J53_TheSpecialLobbysSlotOpensItsGateAndTheBattleEnds()
    {
        Strong();
        BattleMenu().OnClickSpecialDungeon();
        var lobby = Play.Shown<SpecialLobby>(3000);
        Assert.True(Play.Until(() => lobby.dungeonList.loaded), Errors);
        lobby.dungeonList.GetComponentInChildren<UISpecialDungeonSlot>().OnClick();
        Assert.True(Play.Until(() => lobby.info != null && lobby.difficulty.activeSelf), Errors);
        lobby.OnClickDifficulty(1);
        Play.Shown<PopupSpecialGate>().OnClickEnter();
        Ended("specialdungeon/setSpecialdungeonEnd", ReefScene.SPECIAL_LOBBY);
        Play.Back();
    }

    // A locked world shows its open limits, a line each (world 102: level 10), and no blank one.
    [Fact]
    public void J20_ALockedWorldShowsItsLimits()
    {
        BattleMenu().OnClickStory();
        Play.Shown<PopupWorldSelect>().OnSelectWorld(Reef.user.record.GetWorld("102"));
        Assert.Single(Play.Shown<PopupOpenLimit>().GetComponentsInChildren<OpenLimitItem>());
    }
}
