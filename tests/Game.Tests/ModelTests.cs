using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Galrarel;
using Galrarel.Network;
using StandIn;
using UnityEngine;
using Xunit;

// The player's model (issue 5): each job from the handler it starts from, against the stand-in
// server, reading what it changed in Reef.user.
[Collection("engine")]
public class ModelTests : IDisposable
{
	readonly StandInServer server;

	public ModelTests()
	{
		string data = Play.Fresh();
		server = Play.Server();
		PatchServer.uri = server.patchServerUri;
		LocalPath.path = data;
		Resources.Load<ReefSettings>("ReefSettings").__devServerUri = server.serverUri;
		Reef.Initialize();
		Reef.CleanUser();
		Reef.user.account.unum = "900001";
		server.accounts.Add(new IssuedAccount { unum = "900001", id = "ID", pw = "PW", nname = "kai" });
		LoadSheets();
		// The lock count is static: other tests may leave it held, and extra releases stop at zero.
		for (int i = 0; i < 100; i++) Locker.Release();
		PopupTests.Layers();
		new GameObject("screen").AddComponent<ReefScreen>();
		PopupTests.Parts(typeof(Shortage));
	}

	public void Dispose()
	{
		server.Stop();
		EngineLoop.Reset();
	}

	static void LoadSheets()
	{
		DBPath.path = Path.Combine(Play.root, "src");
		var helper = new DBHelper();
		Run(helper.Initialize());
		IDataBox[] sheets = { ItemSheet.sheet, CharacterSheet.sheet, CharacterDetailSheet.sheet, ExpSheet.sheet,
			RankInfoSheet.sheet, SkillSheet.sheet, SkillUpgradeSheet.sheet, RuneInfoSheet.sheet, CardInfoSheet.sheet,
			ExpeditionSheet.sheet, ExpeditionRefreshSheet.sheet, BoxItemSheet.sheet, TrainingSheet.sheet,
			SoulPieceSheet.sheet, SoulPieceEnhanceSheet.sheet, SoulPieceEnhancePatternSheet.sheet,
			AchieveInfoSheet.sheet, RelayQuestSheet.sheet, BattleItemSheet.sheet, RuneEnchantSheet.sheet, RuneCrackSheet.sheet,
			RuneMakeSheet.sheet, EnhanceSheet.sheet };
		foreach (var s in sheets) { Run(s.Load(helper)); s.Init(); }
		Run(AssetBundleManager.Initialize(false));
		Run(ImagePool.Prepare());
		Run(ModelPool.Prepare());
	}

	static void Run(IEnumerator routine)
	{
		bool done = false;
		CoroutineRunner.Start(routine, () => done = true);
		Assert.True(Play.Until(() => done), "timed out");
	}

	static T Send<T>(T req) where T : Request
	{
		Assert.True(Play.Until(() => req.isDone), "timed out");
		Assert.False(req.isError, req.error);
		return req;
	}

	ApiRequest Last(string target)
	{
		return server.api.Received(target).Last();
	}

	static Character Hero(string no, int lv = 1)
	{
		Reef.user.AddorUpdateCharacter(new CharacterResponse { char_no = no, rank = RankType.C, lv = lv, exp = ExpSheet.sheet.GetItem(lv).char_exp, skill_lv_0 = 1 });
		return Reef.user.characters[no];
	}

	static Item Give(string inum, string no, int cnt)
	{
		Reef.user.inventory.AddOrUpdateItem(new ItemResponse { i_num = inum, item_no = no, item_cnt = cnt, status = ItemStatus.ON });
		return Reef.user.inventory.FindItem(no);
	}

	// The member info popup opened on the hero (its prefab linking its tabs), then the tab of the name tapped.
	static T Tab<T>(Character hero, string name) where T : ModuleCharacter
	{
		PopupTests.Parts(typeof(T));
		var prefab = Resources.Load<PopupMemberInfo>("popup member info");
		prefab.mRankup = Part<ModuleRankUp>();
		prefab.mMix = Part<ModuleMix>();
		prefab.mRune = Part<ModuleRune>();
		PopupTests.Parts(typeof(ModuleStat));
		PopupTests.Parts(typeof(PopupMemberInfo));
		var info = PopupMemberInfo.Show(null, null, hero);
		EngineLoop.RunFrames(3);
		info.OnClickSelector(name);
		var tab = (T)info.CurrentModule;
		typeof(T).GetField("popup").SetValue(tab, info);
		return tab;
	}

	// A part of a prefab: with its own parts.
	static T Part<T>() where T : Component
	{
		PopupTests.Parts(typeof(T));
		return new GameObject(typeof(T).Name).AddComponent<T>();
	}

	static bool Locked { get { return GameObject.Find("(dont destroy) locker") != null; } }

	[Fact]
	public void J28_RankUpTabShowsTheButtonWhenPaidForAndEnhances()
	{
		Reef.user.gold = 100;
		var hero = Hero("1021");
		Give("61", "6001", 1);
		var tab = Tab<ModuleRankUp>(hero, "rankup");
		Assert.False(tab.enhanceBtn.gameObject.activeSelf);

		Reef.user.gold = 5000;
		tab.selectedChar = hero;
		Assert.True(tab.enhanceBtn.gameObject.activeSelf);
		tab.OnClickRankUp();
		PopupTests.Shown<Ask>().OnClickOk();

		Assert.True(Play.Until(() => hero.enhance == 1), "enhanced");
		Assert.Equal("1021", Last("character/setCharEnhanceUp")["char_no"]);
		Assert.Equal(4500, Reef.user.gold);
	}

	[Fact]
	public void J29_SkillUpPopupNeedsTheItemsAndTakesTheGoldOnce()
	{
		Reef.user.gold = 10000;
		var hero = Hero("1021");
		PopupTests.Parts(typeof(PopupSkillup));
		var shy = PopupSkillup.Show(hero, hero.skills[0]);
		shy.OnSkillup();
		shy.OnSkillup();
		EngineLoop.RunFrames(3);
		Assert.Empty(server.api.Received("character/setCharSkillUp"));
		shy.OnCancel();

		Give("61", "6001", 1);
		// Each popup widens its own frame.
		Resources.Load<PopupSkillup>("popup skillup").wideFrame = Part<WideFrame>();
		var popup = PopupSkillup.Show(hero, hero.skills[0]);
		popup.OnSkillup();
		popup.OnSkillup();

		Assert.True(Play.Until(() => popup == null), "the popup closes");
		Assert.Equal("10211011", server.api.Received("character/setCharSkillUp").Single()["skill_no"]);
		Assert.Equal(9900, Reef.user.gold);
	}

	[Fact]
	public void J30_GrowTabTakesNoMoreThanHeldAndLevelsUp()
	{
		var hero = Hero("1021");
		var slot = UnityEngine.Object.Instantiate(Resources.Load<UIGrowItemSlot>("slot"));
		slot.item = (GrowItem)Give("31", "3001", 1);
		var tab = Tab<ModuleGrow>(hero, "grow");

		Assert.Equal(1, tab.editor.AddMaterial(slot, false));
		Assert.Equal(-1, tab.editor.AddMaterial(slot, false));
		Assert.True(Play.Until(() => tab.level.text == "2"), "the tab previews the level");
		tab.OnClickGrow();

		Assert.True(Play.Until(() => hero.level == 2), "grown");
		Assert.Null(Reef.user.inventory.FindItem("3001"));
		Assert.Equal(100, (int)hero.exp);
	}

	[Fact]
	public void J31_CoreCardsOfUnheldHeroesAddThemOneByOne()
	{
		Hero("1021");
		PopupTests.Parts(typeof(PopupNewCharacter));
		NewCharacterManager.CheckNewCore(new List<ItemResponse> { new ItemResponse { item_no = "5001" }, new ItemResponse { item_no = "5002" } });

		Assert.True(Play.Until(() => PopupTests.Shown<PopupNewCharacter>() != null), "the new hero is shown");
		Assert.Equal("5002", Last("character/addCharInfo")["item_no"]);
		Assert.True(Reef.user.characters["1031"].isNew);
		Assert.Equal(2, Reef.user.characters["1031"].skills.Count(k => k.data != null));
		PopupTests.Shown<PopupNewCharacter>().OnClose();
		EngineLoop.RunFrames(3);
		Assert.Single(server.api.Received("character/addCharInfo"));
	}

	static RuneItem Rune(string num, string no)
	{
		Reef.user.runes.AddOrUpdateItem(new RuneResponse { rune_num = num, rune_no = no, rune_grade = 1, rune_cnt = 1, status = (int)RuneStatus.ON });
		return Reef.user.runes.FindItem(num);
	}

	[Fact]
	public void J32_RuneTabPutsTheRuneOnAndTakesItOff()
	{
		var hero = Hero("1021");
		var rune = Rune("2001", "7001");
		var socket = new GameObject("socket").AddComponent<UIRuneSlot>();
		new GameObject("sockets").AddComponent<UICharacterRune>().slots = new[] { socket };
		var tab = Tab<ModuleRune>(hero, "rune");

		tab.OnClickInvenSlot(rune);
		tab.OnClickSlot(socket.gameObject.AddComponent<UISlotHandler>());
		Assert.True(Play.Until(() => rune.isEquip), "put on");
		Assert.Same(rune, Reef.user.characters["1021"].runes[0]);
		Assert.Equal("2001", Last("rune/setRunePutOn")["rune_num"]);

		tab.OnClickOff(0);
		Assert.True(Play.Until(() => !rune.isEquip), "taken off");
		Assert.Null(Reef.user.characters["1021"].runes[0]);
		Assert.Single(Reef.user.runes.GetNotEquipItems());
	}

	[Fact]
	public void J33_RuneEnhanceNeedsTheGoldThenGivesTheNextRune()
	{
		Reef.user.gold = 100;
		PopupTests.Parts(typeof(PopupRuneEnhance));
		var popup = PopupRuneEnhance.ShowPopup(RuneEnchantSheet.sheet.GetItem("7001"));
		popup.OnEnhance();
		EngineLoop.RunFrames(3);
		Assert.Empty(server.api.Received("rune/setRuneEnchant"));

		Reef.user.gold = 10000;
		popup.OnEnhance();
		Assert.True(Play.Until(() => popup == null), "the popup closes");
		Assert.Equal("7001", Last("rune/setRuneEnchant")["base_no"]);
		Assert.Equal("7002", Reef.user.runes.FindItem("2101").no);
		Assert.Equal(9500, Reef.user.gold);
	}

	[Fact]
	public void J34_RuneCrackTakesTheRuneAndGivesItsItems()
	{
		Rune("2001", "7001");
		PopupTests.Parts(typeof(PopupRuneCrack));
		var popup = PopupRuneCrack.ShowPopup(RuneCrackSheet.sheet.GetItem("7001"));
		popup.OnCrack();

		Assert.True(Play.Until(() => popup == null), "the popup closes");
		Assert.Equal("7001", Last("rune/setRuneCrack")["rune_no"]);
		Assert.Null(Reef.user.runes.FindItem("2001"));
		Assert.Equal(2, Reef.user.inventory.FindItem("6001").cnt);
	}

	[Fact]
	public void J35_RuneMakeAddsTheRuneForItsGold()
	{
		Reef.user.gold = 10000;
		PopupTests.Parts(typeof(PopupRuneMakeConfirm));
		var popup = PopupRuneMakeConfirm.ShowPopup(RuneMakeSheet.sheet.GetItem("7001"));
		popup.OnMake();

		Assert.True(Play.Until(() => popup == null), "the popup closes");
		Assert.Equal("7001", Reef.user.runes.GetNotEquipItems().Single().no);
		Assert.Equal(9000, Reef.user.gold);
	}

	[Fact]
	public void J36_AbilityLevelUpNeedsTheGoldThenRaisesTheLevel()
	{
		Reef.user.gold = 100;
		Give("61", "6001", 1);
		Give("62", "6002", 1);
		var ability = Reef.user.ability.GetAbility(1, 1);
		PopupTests.Parts(typeof(PopupAbilityLevelupInfo));
		var prefab = Resources.Load<PopupAbilityLevelupInfo>("popup ability levelup info");
		prefab.items = new[] { Part<UIItemDataSlot>(), Part<UIItemDataSlot>() };
		prefab.itemsCount = new[] { Part<ToggleText>(), Part<ToggleText>() };
		var popup = PopupAbilityLevelupInfo.Show(ability);
		popup.OnClickLevelup();
		EngineLoop.RunFrames(3);
		Assert.Empty(server.api.Received("ability/setAbilityEnhance"));

		Reef.user.gold = 1000;
		popup.OnClickLevelup();
		Assert.True(Play.Until(() => popup == null), "the popup closes");
		Assert.Equal("1", Last("ability/setAbilityEnhance")["ability_no"]);
		Assert.Equal(800, Reef.user.gold);
		Assert.Equal(2, ability.lv);
	}

	[Fact]
	public void ItemUseReleasesTheLockWhenItFailsOrHasNothing()
	{
		Run(ItemConsumer.SetItemAutoConsume(null, 1));
		Assert.False(Locked);

		NetworkManager.Init("http://127.0.0.1:9/");
		bool? ok = null;
		Run(ItemConsumer.SetItemConsume(Give("7", "1002", 3), 1, r => ok = r));
		Assert.False(ok);
		Assert.False(Locked);
	}

	[Fact]
	public void J45_CraftingTakesTheGoldAndAddsTheItem()
	{
		Send(Reef.SetItemCraft("1"));
		Assert.Equal(9900, Reef.user.gold);
		Assert.NotNull(Reef.user.inventory.FindItemByNum("1001"));
	}

	[Fact]
	public void J49_TrainingEarnsExpWithTheTimeAndEndsForTitan()
	{
		var hero = Hero("1021");
		var slot = Reef.user.training.GetSlot(2);
		var res = new TrainingResponse(2);
		res.FromJson(new Dictionary<string, object> { { "char_no_2", "1021" }, { "s_dtm_2", (RealTime.second - 300).ToString() }, { "e_dtm_2", (RealTime.second + 300).ToString() } });
		Reef.user.training.SetSlot(res);

		Assert.True(hero.isTraining);
		Assert.Equal(100, slot.currentExp);
		Assert.True(slot.canEnd && !slot.isEnd);

		PopupTests.Parts(typeof(PopupTraining));
		PopupTests.Parts(typeof(PopupTrainingStop));
		PopupTraining.Show(slot).OnClickTitanEnd();
		PopupTests.Shown<PopupTrainingStop>().OnClickOk();
		Assert.True(Play.Until(() => slot.isEmpty), "ended");
		Assert.Equal("2", Last("training/setTitanTrainingEnd")["train_idx"]);
		Assert.False(hero.isTraining);
	}

	[Fact]
	public void J26_ReportsCountRelayQuestsAndAchievements()
	{
		Reef.user.relayQuestMgr.relay_quest_no = 0;
		Reef.user.relayQuestMgr.ResetRelayQuestProgress();
		Send(Reef.GetAchieveInfo(1, 1, 1));

		Reef.user.gameReporter.SetGameReport(GameReportType.BattleClear, 1);

		Assert.True(Reef.user.relayQuestMgr.IsClearRelayQuest());
		Assert.True(Play.Until(() => server.api.Received("quest/setAchieveInfo").Count > 0));
		Assert.Equal("1", Last("quest/setAchieveInfo")["goal_ing"]);
	}

	[Fact]
	public void J66_QueuedPlayerExpIsSentOnceEach()
	{
		Reef.user.expMgr.AddPlayerExp(PlayerExpType.EXPEDITION_1);
		Reef.user.expMgr.AddPlayerExp(PlayerExpType.EXPEDITION_2);
		Reef.user.expMgr.ExecutePlayerExpUpAll();

		Assert.True(Play.Until(() => server.api.Received("player/setPlayerExp").Count >= 2));
		EngineLoop.RunFrames(30);
		int sent = server.api.Received("player/setPlayerExp").Count;
		Reef.user.expMgr.ExecutePlayerExpUpAll();
		EngineLoop.RunFrames(30);
		Assert.Equal(sent, server.api.Received("player/setPlayerExp").Count);
		Assert.Equal(5, Reef.user.level);
	}
}
