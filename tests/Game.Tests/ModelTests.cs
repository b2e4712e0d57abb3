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

// The player's model for a player in the host's lobby (Play.Lobby): the jobs no screen of src starts (J45's
// craft, J66's exp queue) and the item use's failing branch, from the calls they start from, against the stand-in
// server, reading what they changed in Reef.user.
[Collection("engine")]
public class ModelTests : IDisposable
{
	readonly StandInServer server;

	public ModelTests()
	{
		server = Play.Lobby("model");
	}

	public void Dispose()
	{
		server.Stop();
		EngineLoop.Reset();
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
		// (once what the lobby's entering locks is done)
		Assert.True(Play.Until(() => !Locked), "the lobby's lock");
		Run(ItemConsumer.SetItemAutoConsume(null, 1));
		Assert.False(Locked);

		server.api.errors["item/setUsingItem.php"] = "9999";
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

		// A reply without its optional base_info keeps the gold.
		server.api.replies["craft/setCraftItem.php"] = "{\"item_info\": []}";
		Send(Reef.SetItemCraft("1"));
		Assert.Equal(9900, Reef.user.gold);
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

		// One queued while a send-all waits on its workers is sent by the next.
		Reef.user.expMgr.AddPlayerExp(PlayerExpType.EXPEDITION_1);
		Reef.user.expMgr.AddPlayerExp(PlayerExpType.EXPEDITION_2);
		Reef.user.expMgr.ExecutePlayerExpUpAll();
		Assert.True(Play.Until(() => server.api.Received("player/setPlayerExp").Count > sent));
		Reef.user.expMgr.AddPlayerExp(PlayerExpType.EXPEDITION_3);
		EngineLoop.RunFrames(30);
		Reef.user.expMgr.ExecutePlayerExpUpAll();
		Assert.True(Play.Until(() => server.api.Received("player/setPlayerExp").Any(r => r["type"] == ((int)PlayerExpType.EXPEDITION_3).ToString())));
	}
}
