// The hero, rune and ability jobs (J24, J27-J37) from the lobby reached through the host's scenes, each through the
// handler a button calls, against the stand-in server; the parts come from the scenes and the prefab descriptions.
using System;
using System.Linq;
using Galrarel;
using StandIn;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[Collection("engine")]
public class HeroTests : IDisposable
{
	readonly StandInServer server;

	public HeroTests()
	{
		server = Play.Lobby("hero");
	}

	public void Dispose()
	{
		server.Stop();
		EngineLoop.Reset();
	}

	// What the frames threw, but the bundle observer's: an engine reset of the test before cleared the lists it reads.
	static void NoErrors()
	{
		var thrown = EngineLoop.exceptions.Where(e => !e.ToString().Contains("AssetBundleObserver")).ToList();
		Assert.True(thrown.Count == 0, string.Join("\n", thrown));
	}

	static void Give(string inum, string no, int cnt)
	{
		Reef.user.inventory.AddOrUpdateItem(new ItemResponse { i_num = inum, item_no = no, item_cnt = cnt, status = ItemStatus.ON });
	}

	static RuneItem Rune(string num, string no, int cnt = 1)
	{
		Reef.user.runes.AddOrUpdateItem(new RuneResponse { rune_num = num, rune_no = no, rune_grade = 1, rune_cnt = cnt, status = (int)RuneStatus.ON });
		return Reef.user.runes.FindItem(num);
	}

	// The roster from the lobby's menu, then the hero's info popup on its tapped slot, on the tab named.
	static PopupMemberInfo Info(string charNo, string tab = "stat")
	{
		Play.Shown<Menu>().OnClickMember();
		Play.Shown<PopupMenuContents>().OnClickMember();
		var info = Tap(Play.Shown<PopupMembers>(), charNo);
		info.OnClickSelector(tab);
		NoErrors();
		return info;
	}

	static PopupMemberInfo Tap(PopupMembers members, string charNo)
	{
		Assert.True(Play.Until(() => members.characterList.loaded), "the roster");
		members.characterList.grid.GetComponentsInChildren<UICharacterSlot>().First(s => s.character != null && s.character.charNo == charNo).OnClick();
		return Play.Shown<PopupMemberInfo>();
	}

	static T Of<T>(PopupMemberInfo info) where T : ModuleCharacter
	{
		return (T)info.CurrentModule;
	}

	[Fact]
	public void J27_TheMemberMenuOpensTheRosterAndAHerosTabs()
	{
		Play.Shown<Menu>().OnClickMemberSub();
		Play.Shown<PopupMemberSub>().OnClickMember();
		var info = Tap(Play.Shown<PopupMembers>(), "1021");
		foreach (var tab in new[] { "skill", "grow", "rankup", "mix", "rune", "stat" })
		{
			info.OnClickSelector(tab);
			Assert.True(info.CurrentModule.gameObject.activeSelf);
			Assert.Same(info.character, info.CurrentModule.selectedChar);
		}
		Assert.Same(info.mStat, info.CurrentModule);
		NoErrors();
	}

	[Fact]
	public void J24_TheStatTabsEpisodePlaysThenItsRewardIsClaimed()
	{
		Info("1021").mStat.OnClickScenario();
		PopupDialog dialog = Play.Shown<PopupDialog>();
		Assert.True(Play.Until(() => { if (dialog != null) dialog.OnClick(); return dialog == null; }, 600), "the dialog ends");
		Play.Shown<PopupItemResponseReward>();
		Assert.Equal("1", server.api.Received("character/setCharEpisodeReward.php").Single()["order"]);
		Assert.Equal(1, Reef.user.characters["1021"].ep_reward);
	}

	// The member info holds its result back until the enhance's reply, then shows the enhance's banner.
	[Fact]
	public void J28_TheRankUpTabEnhancesWhenPaidForAndShowsItsBanner()
	{
		Give("61", "6001", 1);
		var info = Info("1021", "rankup");
		var tab = Of<ModuleRankUp>(info);
		Assert.True(tab.enhanceBtn.gameObject.activeSelf);
		Assert.False(info.result.gameObject.activeSelf);
		tab.OnClickRankUp();
		Play.Shown<Ask>().OnClickOk();
		Assert.True(Play.Until(() => Reef.user.characters["1021"].enhance == 1 && info.result.gameObject.activeSelf), "enhanced, the result");
		Assert.Equal("1021", server.api.Received("character/setCharEnhanceUp").Single()["char_no"]);
		Assert.Equal(new[] { false, true, false }, info.result.banners.Select(b => b.activeSelf));
		NoErrors();
	}

	// The skill tab's first slot, its popup widened, then sent; the popup closes on the reply.
	static void SkillUpTheFirstSlot()
	{
		var tab = Of<ModuleSkill>(Info("1021", "skill"));
		tab.skills[0].OnClick();
		var popup = Play.Shown<PopupSkillup>();
		popup.OnSkillup();
		popup.OnSkillup();
		Assert.True(Play.Until(() => popup == null), "the popup closes");
	}

	[Fact]
	public void J29_TheSkillTabsSlotSkillsUp()
	{
		Give("61", "6001", 1);
		SkillUpTheFirstSlot();
		Assert.Equal("10211011", server.api.Received("character/setCharSkillUp").Single()["skill_no"]);
	}

	// A skill-up the server rolls as failed: its reply stops at the result, and the popup still closes on it.
	[Fact]
	public void J29_AFailedSkillUpStillClosesItsPopup()
	{
		Give("61", "6001", 1);
		string reply = System.IO.File.ReadAllText(System.IO.Path.Combine(Play.root, "stubs", "Server", "replies", "character", "setCharSkillUp.json"));
		server.api.replies["character/setCharSkillUp.php"] = reply.Replace("\"skill_up_result\":\"true\"", "\"skill_up_result\":\"false\"");
		SkillUpTheFirstSlot();
		Assert.NotNull(Play.Shown<FloatingSkillUpResult>());
		NoErrors();
	}

	[Fact]
	public void J30_TheGrowTabAddsAndTakesBackAMaterialThenGrows()
	{
		Give("31", "3002", 2);
		var tab = Of<ModuleGrow>(Info("1021", "grow"));
		// the tapped stack: the one given here (the player may hold others)
		var slot = Enumerable.Range(0, tab.materials.grid.count).Select(i => tab.materials.grid.GetSlot<UIGrowItemSlot>(i)).First(s => s.item.no == "3002");
		slot.OnClick();
		Assert.True(Play.Until(() => tab.editor.materialCount == 1), "added");
		Assert.Equal("1", slot.count.text);
		slot.OnClick();
		Assert.True(Play.Until(() => tab.editor.materialCount == 0), "taken back");
		Assert.Equal("2", slot.count.text);

		slot.OnClick();
		Assert.True(Play.Until(() => tab.editor.materialCount == 1), "added again");
		tab.OnClickGrow();
		Assert.True(Play.Until(() => Reef.user.characters["1021"].exp == 100 && tab.editor.materialCount == 0), "grown, the tab anew");
		var sent = server.api.Received("character/setCharLevelUp").Single();
		Assert.Equal("1021", sent["char_no"]);
		NoErrors();
	}

	// A hero at its rank's max level takes no material: the stack stays whole and Grow stays off.
	[Fact]
	public void J30_AHeroAtMaxLevelTakesNoMaterial()
	{
		Give("31", "3002", 2);
		var hero = Reef.user.characters["1021"];
		hero.level = hero.maxLv;
		var tab = Of<ModuleGrow>(Info("1021", "grow"));
		var slot = Enumerable.Range(0, tab.materials.grid.count).Select(i => tab.materials.grid.GetSlot<UIGrowItemSlot>(i)).First(s => s.item.no == "3002");
		slot.OnClick();
		EngineLoop.RunFrames(60);
		Assert.Equal(0, tab.editor.materialCount);
		Assert.Equal("2", slot.count.text);
		Assert.False(tab.growBtn.interactable);
		NoErrors();
	}

	[Fact]
	public void J31_TheMixTabFusesTheHerosCore()
	{
		// A stack of two of the hero's cores counts its cards.
		Give("51", "5001", 2);
		var tab = Of<ModuleMix>(Info("1021", "mix"));
		Assert.Equal("2", tab.count.text);
		tab.OnClickMix();
		Assert.True(Play.Until(() => Reef.user.characters["1021"].rank == RankType.B), "fused");
		Assert.Equal("1021", server.api.Received("character/setCharRankUp").Single()["char_no"]);
		NoErrors();
	}

	// The way back to the lobby: a core of a hero not held gives its popup, which closes, then the lobby.
	[Fact]
	public void J31_ANewCoresPopupShowsAndClosesOnTheWayToTheLobby()
	{
		Give("52", "5002", 1);
		SceneUtility.LoadScene(ReefScene.NEWCHAR, false);
		var popup = Play.Shown<PopupNewCharacter>();
		Assert.Equal("5002", server.api.Received("character/addCharInfo").Single()["item_no"]);
		Assert.True(Play.Until(() => { if (popup != null) popup.OnClose(); return popup == null; }), "the popup closes");
		Assert.True(Play.Until(() => SceneManager.GetActiveScene().name == ReefScene.LOBBY), "the lobby");
		NoErrors();
	}

	[Fact]
	public void AHeroWithoutAModelBundleStillClosesItsPopup()
	{
		// The core's hero names a model whose bundle the patch server has not.
		CharacterSheet.sheet.GetItem("1091").model_01 = "c0";
		Give("53", "5003", 1);
		SceneUtility.LoadScene(ReefScene.NEWCHAR, false);
		var popup = Play.Shown<PopupNewCharacter>();
		Assert.True(Play.Until(() => { if (popup != null) popup.OnClose(); return popup == null; }), "the popup closes");
		Assert.True(Play.Until(() => SceneManager.GetActiveScene().name == ReefScene.LOBBY), "the lobby");
	}

	[Fact]
	public void J32_TheRuneTabPutsARuneOnAndTakesItOff()
	{
		var rune = Rune("2001", "7001");
		var tab = Of<ModuleRune>(Info("1021", "rune"));
		tab.runeList.grid.GetSlot<UIRuneInvenSlot>(0).OnClick();
		Assert.True(Play.Until(() => tab.selectedItem == rune), "picked");
		tab.OnClickSlot(tab.runeSlots.slots[0].GetComponent<UISlotHandler>());
		Assert.True(Play.Until(() => rune.isEquip), "put on");
		Assert.Equal("2001", server.api.Received("rune/setRunePutOn").Single()["rune_num"]);
		tab.OnClickOff(0);
		Assert.True(Play.Until(() => !rune.isEquip), "taken off");
		NoErrors();
	}

	// The rune menu from the lobby's rune button, on the rune tapped.
	static PopupRuneMenu RuneMenu()
	{
		Play.Shown<Menu>().OnClickRune();
		Play.Shown<PopupRuneSub>().OnClickRuneMenu();
		var menu = Play.Shown<PopupRuneMenu>();
		Assert.True(Play.Until(() => menu.info.rune != null), "the first rune is picked");
		return menu;
	}

	[Fact]
	public void J33_AHeldRuneBaseEnablesTheEnhance()
	{
		Rune("2001", "7001", 3);
		RuneMenu().OnEnhanceRune();
		var popup = Play.Shown<PopupRuneEnhance>();
		Assert.True(popup.enhanceBtn.activeSelf);
		Assert.Equal("3 / 3", popup.needItem.count.text);
		popup.OnEnhance();
		Assert.True(Play.Until(() => popup == null), "the popup closes");
		Assert.Equal("7001", server.api.Received("rune/setRuneEnchant").Single()["base_no"]);
		NoErrors();
	}

	// The crack popup shows what the rune's crack row gives back (7002: four 6001 and one 6003), a cell a material,
	// and the crack takes the rune.
	[Fact]
	public void J34_TheRuneMenuCracksTheRuneForTheMaterialsItShows()
	{
		// a rune the server handed (made): the crack takes the player's rune of the rune_no sent
		var made = Reef.SetRuneMake("7002");
		Assert.True(Play.Until(() => made.isDone) && !made.isError, "made");
		string num = Reef.user.runes.GetNotEquipItems().Single().ii_num;
		Rune("2002", "7003");
		RuneMenu().OnDisassembleRune();
		var popup = Play.Shown<PopupRuneCrack>();
		var shown = popup.crack.items.Where(c => c.gameObject.activeSelf).ToList();
		Assert.Equal(new[] { "6001", "6003" }, shown.Select(c => c.data.no));
		Assert.Equal(new[] { "4", "1" }, shown.Select(c => c.count.text));
		popup.OnCrack();
		Assert.True(Play.Until(() => popup == null), "the popup closes");
		Assert.Equal("7002", server.api.Received("rune/setRuneCrack").Single()["rune_no"]);
		Assert.Null(Reef.user.runes.FindItem(num));
		NoErrors();
	}

	[Fact]
	public void J35_TheRuneMakeMakesTheTappedRune()
	{
		Play.Shown<Menu>().OnClickRune();
		Play.Shown<PopupRuneSub>().OnClickMake();
		var make = Play.Shown<PopupRuneMake>();
		make.runeSelector.OnClickSlot(make.runeSlots[0].GetComponent<UISlotHandler>());
		Play.Shown<PopupRuneMakeConfirm>().OnMake();
		Assert.True(Play.Until(() => Reef.user.runes.Count == 1), "made");
		Assert.Equal("7001", server.api.Received("rune/setRuneMake").Single()["make_no"]);
		NoErrors();
	}

	[Fact]
	public void J36_ALockedAbilitysInfoOpensFromTheAbilityMenu()
	{
		Play.Shown<Menu>().OnClickSoulpiece();
		Play.Shown<PopupSoulpieceSub>().OnClickAbilityLevelUp();
		var list = Play.Shown<PopupAbilityLevelup>().list;
		var slot = list.grid.GetSlot<UIAbilitySlot>(0);
		Assert.True(slot.ability.isLock);
		slot.OnClick();
		Play.Shown<PopupAbilityLevelupInfo>();
		NoErrors();
	}

	[Fact]
	public void J36_TheAbilitySettingAndTheLabOpen()
	{
		Play.Shown<Menu>().OnClickSoulpiece();
		Play.Shown<PopupSoulpieceSub>().OnClickAbilitySetting();
		var setting = Play.Shown<PopupAbilitySetting>();
		setting.OnClickNextGroup();
		Assert.Equal(2, setting.group);
		Play.Shown<Menu>().OnClickResearch();
		Assert.True(Play.Shown<PopupResearch>().list.loaded);
		NoErrors();
	}

	[Fact]
	public void J37_ThePartyPopupSeatsAHero()
	{
		Reef.user.AddorUpdateCharacter(new CharacterResponse { char_no = "1031", skill_lv_0 = 1 }, false);
		Play.Shown<Menu>().OnClickMember();
		Play.Shown<PopupMenuContents>().OnClickParty();
		var popup = Play.Shown<PopupPartyInfo>();
		popup.OnClickSlot(popup.slots[2].GetComponent<UISlotHandler>());
		var selector = Play.Shown<PopupMemberSelector>();
		selector.list.grid.GetComponentsInChildren<UICharacterSlot>().First(s => s.character != null && s.character.charNo == "1031").OnClick();
		Assert.True(Play.Until(() => Reef.user.parties.mainParty[2] != null && GameObject.Find("(dont destroy) locker") == null), "seated");
		Assert.Equal("1031", server.api.Received("party/setPartyInfo").Last()["char_no_2"]);
		NoErrors();
	}
}
