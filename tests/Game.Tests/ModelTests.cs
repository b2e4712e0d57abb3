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

	// A part of a prefab: with its own parts.
	static T Part<T>() where T : Component
	{
		PopupTests.Parts(typeof(T));
		return new GameObject(typeof(T).Name).AddComponent<T>();
	}

	static bool Locked { get { return GameObject.Find("(dont destroy) locker") != null; } }

	[Fact]
	public void J9_LoadingFillsTheUserThenGoesToTheOpening()
	{
		var scene = new GameObject("init").AddComponent<InitScene>();
		scene.enabled = false;
		var loading = new GameObject("loading").AddComponent<PanelLoading>();
		Assert.True(Play.Until(() => scene.state == InitState.Opening), loading.error);

		var user = Reef.user;
		Assert.Equal(5, user.level);
		Assert.Equal(10000, user.gold);
		Assert.Equal(100, user.tp);
		Assert.Equal(300, (int)Reef.AP_SEC);
		Assert.True(user.characters.Count > 0);
		Assert.Equal(ExpSheet.sheet.GetItem(5).max_ap, user.apMax);
		Assert.False(user.boxes.busy);
		Assert.True(user.training.GetSlot(1).isEmpty);
	}

	// The inventory as its prefab holds it, with the item selected in its list (a tap on it).
	static PopupInventory Inven(Item item)
	{
		foreach (var t in new[] { typeof(ModuleSellAll), typeof(PopupUseItem), typeof(PopupSellItem), typeof(PopupWarningSellAll) })
			PopupTests.Parts(t);
		WidgetTests.Prefab<PopupInventory>("popup inven");
		var inven = PopupInventory.ShowPopup();
		WidgetTests.Adopt(inven);
		inven.OnClickFilter(item.data.type == ItemType.CORE ? "core" : "usable");
		inven.OnSelectItem(item);
		return inven;
	}

	[Fact]
	public void J39_UseItemPopupUsesTheBoostUnlessOneRuns()
	{
		var boost = Give("7", "1001", 1);
		var inven = Inven(boost);
		inven.OnClickUseItem();
		PopupTests.Shown<PopupUseItem>().OnClickUse();

		Assert.True(Play.Until(() => Reef.user.inventory.FindItem("1001") == null && !Locked && PopupTests.Shown<PopupUseItem>() == null), "used, the lock released");
		Assert.Equal("1", Last("item/setUsingItem")["item_cnt_0"]);

		var running = new BoostResponse();
		running.FromJson(new Dictionary<string, object> { { "sub_type", "1" }, { "e_dtm", (RealTime.second + 600).ToString() } });
		Reef.user.SetBoost(running);
		inven.OnSelectItem(Give("8", "1001", 1));
		inven.OnClickUseItem();
		Assert.Null(PopupTests.Shown<PopupUseItem>());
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
	public void J40_SellPopupSellsTheStackForItsGold()
	{
		Reef.user.gold = 0;
		var inven = Inven(Give("8", "1003", 10));
		inven.OnClickSellItem();
		var sell = PopupTests.Shown<PopupSellItem>();
		sell.OnClickAll();
		sell.OnClickSell();

		Assert.True(Play.Until(() => sell == null), "the popup closes");
		Assert.Equal("10", Last("item/delItemInfo")["item_cnt_0"]);
		Assert.Equal(100, Reef.user.gold);
		Assert.Null(Reef.user.inventory.FindItem("1003"));
	}

	[Fact]
	public void J41_SellAllSendsAtMostTenTickedItems()
	{
		foreach (int i in Enumerable.Range(0, 12)) Give("s" + i, "600" + (i % 3 + 1), 1);
		var items = Enumerable.Range(0, 12).Select(i => Reef.user.inventory.FindItemByNum("s" + i)).ToList();
		var inven = Inven(items[0]);
		inven.OnClickSellAll();
		foreach (var item in items) inven.OnCheckItem(item);
		inven.OnClickSellAllItem();
		PopupTests.Shown<PopupWarningSellAll>().OnClickOkay();

		Assert.True(Play.Until(() => Reef.user.inventory.FindItemByNum("s9") == null), "sold");
		var sent = Last("item/delItemInfo");
		Assert.NotNull(sent["i_num_9"]);
		Assert.Null(sent["i_num_10"]);
		Assert.NotNull(Reef.user.inventory.FindItemByNum("s10"));
	}

	[Fact]
	public void J42_DisassembleAsksThenTakesTheCore()
	{
		var inven = Inven(Give("9", "5001", 1));
		inven.OnClickDisassemble();
		PopupTests.Shown<Ask>().OnClickOk();

		Assert.True(Play.Until(() => Reef.user.inventory.FindItem("5001") == null), "taken");
		Assert.Equal("9", Last("item/delCardInfo")["i_num_0"]);
		Assert.Equal(100, Reef.user.gold);
	}

	[Fact]
	public void J43_PocketSlotTakesTheSelectedBattleItem()
	{
		Give("21", "2001", 3);
		Reef.user.pocket.Init(2, new string[0]);
		var seats = new List<UIPocketSlot> { Part<UIPocketSlot>(), Part<UIPocketSlot>(), Part<UIPocketSlot>() };
		Resources.Load<PopupItemPocket>("popup item pocket").slots = seats;
		WidgetTests.Prefab<PopupItemSelector>("popup item selector");
		var pocket = PopupItemPocket.ShowPopup();

		pocket.OnClickSlot(seats[2].gameObject.AddComponent<UISlotHandler>());
		Assert.Null(PopupTests.Shown<PopupItemSelector>());
		pocket.OnClickSlot(seats[1].gameObject.AddComponent<UISlotHandler>());
		var selector = PopupTests.Shown<PopupItemSelector>();
		selector.OnSelectItem(selector.list.GetItem(0));
		selector.OnClickSelectItem();

		Assert.True(Play.Until(() => server.api.Received("battle_item/setBattleItem").Count > 0 && !Locked), "sent");
		Assert.Equal("21", Last("battle_item/setBattleItem")["i_num_1"]);
		Assert.Equal("21", Reef.user.pocket.GetSlot(1).inum);
		Assert.Equal(3, (int)Reef.user.pocket.GetSlot(1).count);
	}

	// No box screen and no crafting screen are in the build (jobs.md J44, J45): through Reef.
	[Fact]
	public void J44_BoxStartsOpening()
	{
		Send(Reef.SetOpenBoxStart(1));
		Assert.Equal("1", Last("box/setOpenBoxStart")["box_idx"]);
		Assert.Equal(5, Reef.user.boxes.count);
	}

	[Fact]
	public void J45_CraftingTakesTheGoldAndAddsTheItem()
	{
		Send(Reef.SetItemCraft("1"));
		Assert.Equal(9900, Reef.user.gold);
		Assert.NotNull(Reef.user.inventory.FindItemByNum("1001"));
	}

	[Fact]
	public void J47_RenewingTheListCostsDoubleEachTimeAndNeedsTheMoney()
	{
		PopupTests.Parts(typeof(PopupRenewExpedition));
		var popup = PopupExpedition.ShowPopup();
		Reef.user.expedition.resetCount = 2;
		Reef.user.tp = 0;
		popup.OnClickRenewExpeditions();
		PopupTests.Shown<PopupRenewExpedition>().OnClickOk();
		EngineLoop.RunFrames(3);
		Assert.Empty(server.api.Received("expedition/setBuyExpeditionList"));

		Reef.user.tp = 100;
		popup.OnClickRenewExpeditions();
		Assert.True(Play.Until(() => PopupTests.Shown<PopupRenewExpedition>() != null), "asked again");
		PopupTests.Shown<PopupRenewExpedition>().OnClickOk();
		Assert.True(Play.Until(() => Reef.user.expedition.resetCount == 3), "renewed");
		Assert.Equal("40", Last("expedition/setBuyExpeditionList")["value"]);
		Assert.Equal(10000, Reef.user.gold);
	}

	[Fact]
	public void J48_ExpeditionStartsWithAHeroSeatedAndPaysTheAp()
	{
		var hero = Hero("1021");
		Reef.user.ap = 100;
		var exp = Reef.user.expedition;
		exp.ResetExpeditions();
		exp.parties[0].status = PartyStatus.OPEN;
		var mission = exp.GetExpeditionsToShow().First(e => e.data.mission_no == "1");
		var seat = Part<UIExpeditionPartyMemberSlot>();
		Resources.Load<PopupExpeditionSetting>("popup expedition setting").slots = new[] { seat };
		PopupTests.Parts(typeof(PopupMemberSelector));
		var popup = PopupExpeditionSetting.ShowPopup(exp.parties[0], mission);
		popup.OnClickStart();
		EngineLoop.RunFrames(3);
		Assert.Empty(server.api.Received("expedition/setExpeditionStart"));

		popup.OnClickSlot(seat.gameObject.AddComponent<UISlotHandler>());
		PopupTests.Shown<PopupMemberSelector>().onClickMember(hero);
		popup.OnClickStart();
		Assert.True(Play.Until(() => popup == null), "started");
		Assert.Equal((5 + exp.parties[0].cost).ToString(), Last("expedition/setExpeditionStart")["ap"]);
		Assert.Equal(ExpeditionState.Progress, exp.GetDoingExpeditionOrNull(0).state);
		Assert.True(hero.isOnExpedition);
	}

	[Fact]
	public void J62_LoginStampListsTheMonthAndChecksToday()
	{
		Reef.user.loginStampDay = 3;
		PopupTests.Parts(typeof(PopupLoginStamp));
		var popup = PopupLoginStamp.ShowPopup(Reef.user.loginStampDay, false);

		Assert.True(Play.Until(() => popup.stampList.loaded && !Locked), "listed");
		Assert.True(popup.stampList.GetSlot(2).isChecked);
		Assert.True(popup.stampList.GetSlot(3).isChecked);
		Assert.False(popup.stampList.GetSlot(4).isChecked);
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
