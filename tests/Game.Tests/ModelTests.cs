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

	static Item Give(string inum, string no, int cnt)
	{
		Reef.user.inventory.AddOrUpdateItem(new ItemResponse { i_num = inum, item_no = no, item_cnt = cnt, status = ItemStatus.ON });
		return Reef.user.inventory.FindItem(no);
	}

	static bool Locked { get { return GameObject.Find("(dont destroy) locker") != null; } }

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
