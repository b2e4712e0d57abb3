// The account, item, box, expedition, shop, social and lobby-start jobs, each from the host's scenes:
// "01 init" for the start's jobs, Play.Lobby for the rest, through the handler a button calls, against the stand-in
// server; the scenes' and prefabs' parts come from the scene table and src/Resources, none made here.
using System;
using System.IO;
using System.Linq;
using Galrarel;
using StandIn;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// Tests in this collection run one at a time; these tests share the engine loop, Reef.user, the
/// loaded scenes and ReefSettings.
/// </summary>
[Collection("engine")]
public class LobbyJobTests : IDisposable
{
    /// <summary>
    /// Set by Init, Lobby or Play.Lobby at the start of each test; Dispose checks for null in case
    /// a test stopped before one of them ran.
    /// </summary>
    StandInServer server;

    /// <summary>
    /// Runs after every test, pass or fail: the server stops first, then the engine loop is reset
    /// for the next test.
    /// </summary>
    public void Dispose()
    {
        if (server != null) server.Stop();
        EngineLoop.Reset();
    }

    // The host's "01 init" for a player with no account on this device (or the one the server issues first).
    void Init(string signedUp = null)
    {
        string data = Play.Fresh();
        server = Play.Server();
        var settings = Resources.Load<ReefSettings>("ReefSettings");
        // The client's server URI gets a trailing slash while the patch URI does not; the J10
        // tests save and later restore this value.
        settings.__devServerUri = server.serverUri + "/";
        settings.__devPatchServerUri = server.patchServerUri;
        PatchServer.uri = server.patchServerUri;
        LocalPath.path = data;
        DBPath.path = Path.Combine(Play.root, "src");
        // Reef, its user and Curse are set up in that order before any scene loads, and a
        // RemoteNotification component is placed in the scene on its own object.
        Reef.Initialize();
        Reef.CleanUser();
        Curse.Initialize();
        new GameObject("push").AddComponent<RemoteNotification>();
        if (signedUp != null)
        {
            // Signs up under the nickname given and waits for the reply, so the device already
            // holds an account when the init scene loads; a failed request fails the test here.
            var req = Reef.AddUser(signedUp);
            Assert.True(Play.Until(() => req.isDone) && !req.isError, "sign-up");
        }
    }

    void Lobby(string nickname)
    {
        // Play.Lobby returns the server it started; Curse is initialized again once the lobby is
        // reached.
        server = Play.Lobby(nickname);
        Curse.Initialize();
    }

    /// <summary>
    /// Gives null when no active object carries T, so wait conditions can test for a popup's
    /// absence.
    /// </summary>
    static T Shown<T>() where T : Component
    {
        return UnityEngine.Object.FindObjectOfType<T>();
    }

    /// <summary>
    /// Tests wait for this object to be gone before they read what a reply changed, as in J62, J39
    /// and J57.
    /// </summary>
    static bool Locked { get { return GameObject.Find("(dont destroy) locker") != null; } }

    /// <summary>
    /// The latest request the server received for target; LINQ's Last throws if none came, which
    /// fails the test.
    /// </summary>
    ApiRequest Last(string target)
    {
        return server.api.Received(target).Last();
    }

    /// <summary>
    /// The item goes in with status ON and is looked up again by its i_num, so callers get the
    /// inventory's own Item rather than the response.
    /// </summary>
    static Item Give(string inum, string no, int cnt)
    {
        Reef.user.inventory.AddOrUpdateItem(new ItemResponse { i_num = inum, item_no = no, item_cnt = cnt, status = ItemStatus.ON });
        return Reef.user.inventory.FindItemByNum(inum);
    }

    static string Active { get { return SceneManager.GetActiveScene().name; } }

    // ---- the start ("01 init")

    [Fact]
    public void J5_ATakenNicknameShowsItsToastAndStaysAtSignUp()
    {
        Init();
        // An account already holds the nickname typed below, so the sign-up is refused.
        server.accounts.Add(new IssuedAccount { unum = "900001", id = "ID", pw = "PW", nname = "taken" });
        SceneManager.LoadScene(ReefScene.INIT);
        // Cancelling the language popup moves on to the nickname step.
        Play.Shown<PopupLanguage>().OnCancel();
        var name = Play.Shown<PopupUserName>();
        // Waits for onOk to be set before typing, so the tap has a handler to call.
        Assert.True(Play.Until(() => name.onOk != null), "the nickname step");
        name.input.text = "taken";
        name.OnClickOk();

        var toast = Play.Shown<ToastMessage2>();
        Assert.Equal(GameString.GetString("msg_nickname_exist"), toast.text.text);
        // The request did go out with the typed nickname; the refusal comes back in the reply, and
        // the scene stays in Signup.
        Assert.Equal("taken", Last("login_new/addUserInfo")["n_nm"]);
        Assert.Equal(InitState.Signup, Play.Shown<InitScene>().state);
    }

    [Fact]
    public void J10_AFailedPingShowsTheAlarmAndItsRetryGoesOn()
    {
        Init("again");
        var settings = Resources.Load<ReefSettings>("ReefSettings");
        string live = settings.__devServerUri;
        // Points the client at an address the ping cannot reach, after sign-up already went
        // through on the live one.
        settings.__devServerUri = "http://127.0.0.1:9/";
        SceneManager.LoadScene(ReefScene.INIT);
        NetworkAlarm alarm = null;
        Assert.True(Play.Until(() => (alarm = Shown<NetworkAlarm>()) != null && alarm.gameObject.activeSelf), "the alarm");
        // Nothing got past the failed ping: no login request reached the server.
        Assert.Empty(server.api.Received("login_new/getUserInfo"));

        // The live URI is back before the retry, so the retried ping succeeds and the login is
        // sent exactly once.
        settings.__devServerUri = live;
        alarm.OnRetry();
        Assert.True(Play.Until(() => server.api.Received("login_new/getUserInfo").Count == 1), "the login goes on");
        Assert.False(alarm.gameObject.activeSelf);
    }

    [Fact]
    public void J13_ATakeoverKeyAtSignUpLogsInWithItsAccount()
    {
        Init();
        // An account on another device, which issued its takeover key there (J14).
        server.accounts.Add(new IssuedAccount { unum = "900001", id = "KEYID", pw = "OWNPW", keyPw = "KEYPW", nname = "old" });
        SceneManager.LoadScene(ReefScene.INIT);
        Play.Shown<PopupLanguage>().OnCancel();
        var signup = Play.Shown<PanelSignup>();
        // The takeover form stays hidden until its button is tapped.
        Assert.False(signup.takeover.gameObject.activeSelf);
        signup.OnClickTakeover();
        Assert.True(signup.takeover.gameObject.activeSelf);
        signup.takeover.id.text = "KEYID";
        signup.takeover.pw.text = "KEYPW";
        // The form's OK sends the key id and key pw, not the account's own pw.
        signup.takeover.OnClickOk();

        Assert.True(Play.Until(() => server.api.Received("login_new/getUserInfo").Count == 1), "the login");
        Assert.Equal("KEYPW", Last("login_new/getAccount")["pw"]);
        // The login goes with what the takeover saved: the account's pw the server replied.
        Assert.Equal("OWNPW", Last("login_new/getUserInfo")["pw"]);
        Assert.Equal("900001", Reef.user.account.unum);
        // A successful takeover makes no new account.
        Assert.Empty(server.api.Received("login_new/addUserInfo"));
    }

    [Fact]
    public void J9_AFailedLoadingStepSendsNothingAfterIt()
    {
        Init("loading");
        // The rune step's request is answered with an error code.
        server.api.errors["rune/getRuneInfo.php"] = "9999";
        SceneManager.LoadScene(ReefScene.INIT);
        Assert.True(Play.Until(() => server.api.Received("rune/getRuneInfo").Count == 1), "the failed step");
        var loading = Play.Shown<PanelLoading>();
        Assert.True(Play.Until(() => !string.IsNullOrEmpty(loading.error)), "the step's error");
        // 200 frames give any later step time to be sent: the item step before it went once and
        // was not repeated, and the character and notice steps never went.
        EngineLoop.RunFrames(200);
        Assert.Single(server.api.Received("item/getItemInfo"));
        Assert.Empty(server.api.Received("character/getCharacterInfo"));
        Assert.Empty(server.api.Received("notice/getNoticeBannerList"));
    }

    // ---- entering the lobby

    [Fact]
    public void J62_TheLobbyStampsTheDayAndShowsItsReward()
    {
        server = Play.Lobby("stamp", false);
        var stamp = Play.Shown<PopupLoginStamp>();
        // The login stamp is posted once on entering, and its popup shows the day's reward.
        Assert.Single(server.api.Received("stemp/setLoginStemp"));
        // Waits for the stamp list to load and the locker to go before reading the day and the
        // achievement request.
        Assert.True(Play.Until(() => stamp.stampList.loaded && !Locked), "the reward");
        Assert.Equal(1, Reef.user.loginStampDay);
        Assert.True(stamp.stampList.GetSlot(1).isChecked);
        Assert.Single(server.api.Received("quest/getAchieveInfo"));
    }

    [Fact]
    public void J59_TheLobbyShowsTheMail()
    {
        server = Play.Lobby("mail", false);
        var post = Play.Shown<PopupMessage>();
        // The mail popup follows the post request made on entering.
        Assert.Single(server.api.Received("post/setPostInfo"));
        post.OnClickOk();
        Assert.True(Play.Until(() => Shown<PopupMessage>() == null, 60), "the only post closes");
    }

    // The notices on entering show a banner a listed notice, and no blank one; a banner's tap replaces the list.
    [Fact]
    public void J60_TheNoticesShowABannerANoticeOnceAndABannerReplacesTheList()
    {
        server = Play.Lobby("notice", false);
        var list = Play.Shown<PopupNoticeList>();
        Assert.True(NoticeManager.showNoti);
        var banners = list.GetComponentsInChildren<UINoticeListBanner>();
        // One banner per ListMedium notice in the manager's order: an extra, missing or blank
        // banner breaks the sequence equality.
        Assert.Equal(Reef.user.noticeMgr.GetNoticeListByType(NoticeBannerType.ListMedium), banners.Select(b => b.info));
        // Tapping a banner opens the big notice and closes the list.
        banners[0].OnClickBanner();
        var big = Play.Shown<PopupNoticeBig>();
        Assert.True(Play.Until(() => list == null, 10), "the list closes");
        big.OnClickBack();
        Assert.True(Play.Until(() => big == null, 10), "the notice closes");
        // Exactly one notice list was open: after closing it none is left.
        OneLeft<PopupNoticeList>(l => l.OnClickClose());

        // Back in the lobby, the notices are not shown again.
        SceneManager.LoadScene(ReefScene.NEWCHAR);
        // Loading NEWCHAR leads back to the lobby; this second entry repeats neither the notices
        // nor the login stamp.
        Assert.True(Play.Until(() => Active == ReefScene.LOBBY && Shown<LobbyScene>() != null), "the lobby again");
        // Three hundred frames give a second notice list time to appear if it were going to.
        EngineLoop.RunFrames(300);
        Assert.Null(Shown<PopupNoticeList>());
        Assert.Single(server.api.Received("stemp/setLoginStemp"));
    }

    // The event list shows a banner a listed event, and no blank one; a banner's tap replaces the list.
    [Fact]
    public void J61_TheEventListShowsABannerAnEventAndABannerReplacesIt()
    {
        Lobby("event");
        // ShowPopup returns the menu opened on its Event contents, whose button opens the event
        // list.
        PopupMenuContents.ShowPopup(MenuContentsType.Event).OnClickEventList();
        var list = Play.Shown<PopupEventList>();
        var banners = list.GetComponentsInChildren<UIEventListBanner>();
        // Compared as the notices are: one banner per ListMedium event, in order.
        Assert.Equal(Reef.user.eventMgr.GetEventList(EventBannerType.ListMedium), banners.Select(b => b.info));
        banners[0].OnClickBanner();
        var banner = Play.Shown<PopupEventBanner>();
        Assert.True(Play.Until(() => list == null, 10), "the list closes");
        banner.OnClickBack();
        Assert.True(Play.Until(() => banner == null, 10), "the banner closes");
        OneLeft<PopupEventList>(l => l.OnClickClose());
    }

    // One list is open: closing it leaves none.
    static void OneLeft<T>(Action<T> close) where T : Component
    {
        // Closes the one open T, then waits within Play.Until's limit of 30 for none to be left,
        // so a second copy opened underneath fails the test.
        close(Play.Shown<T>());
        Assert.True(Play.Until(() => Shown<T>() == null, 30), "no other " + typeof(T).Name);
    }

    // ---- the profile (the top bar's user button)

    PopupUserInfo Profile(string nickname)
    {
        // The profile popup from the top bar's user button, in a lobby entered under the nickname
        // given.
        Lobby(nickname);
        Play.Shown<MainUI>().topLayer.OnClickUserInfo();
        return Play.Shown<PopupUserInfo>();
    }

    [Fact]
    public void J11_LogOutAsksThenRestartsToTheLobby()
    {
        var info = Profile("logout");
        info.OnClickLogoutGoogle();
        Play.Shown<Ask>().OnClickOk();
        // The restart scene follows the confirmation of the logout.
        Assert.True(Play.Until(() => Active == ReefScene.RESTART, 120), "the restart scene");
        // J10's restart: the game's data again, then a tap goes on to the lobby.
        var complete = Play.Shown<RestartPanelComplete>();
        // initGameInfo has now gone twice: once on entering the lobby and again on the restart.
        Assert.Equal(2, server.api.Received("init/initGameInfo").Count);
        EngineLoop.RunFrames(2);
        // The completion panel's tap goes on to the lobby.
        complete.OnTap();
        Assert.True(Play.Until(() => Active == ReefScene.LOBBY), "the lobby again");
    }

    [Fact]
    public void J14_TheProfileIssuesATakeoverKey()
    {
        var info = Profile("key");
        // The warning comes first; the key popup's OK asks the server for the key, whose pw then
        // appears.
        info.OnClickGetTempKey();
        Play.Shown<PopupGetTakeoverKeyWarning>().OnClickOk();
        var key = Play.Shown<PopupGetTakeoverKey>();
        key.OnClickOk();
        Assert.True(Play.Until(() => key.pw.text != ""), "the key");
        // The key shows the account's id and the pw the server issued, read back from the server's
        // only account.
        Assert.Equal(Reef.user.account.id, key.id.text);
        Assert.Equal(server.accounts.Single().keyPw, key.pw.text);
    }

    [Fact]
    public void J15_TheProfileChangesTheGroupName()
    {
        var info = Profile("group");
        // The profile shows the nickname at first; the change popup's OK sends the new group name
        // as g_nm and the profile updates to it.
        Assert.Equal("group", info.nname_l.text);
        info.OnClickChangeGroupName();
        var change = Play.Shown<PopupChangeGname>();
        change.input.text = "guild";
        change.OnClickOk();
        Assert.True(Play.Until(() => info.gname.text == "guild"), "the new group name");
        Assert.Equal("guild", Last("login_new/setUserInfo")["g_nm"]);
    }

    // ---- the options (the menu's option button)

    PopupGameSetting Settings(string nickname)
    {
        // The option menu, then its setting popup; Opened lets each popup's opening tween finish
        // before a tap.
        Lobby(nickname);
        Play.Shown<Menu>().OnClickOption();
        Opened<PopupOption>().OnClickSetting();
        return Opened<PopupGameSetting>();
    }

    [Fact]
    public void J12_DeletingTheAccountSendsItsStatusAndRestarts()
    {
        var setting = Settings("delete");
        setting.OnClickRemoveAccount();
        Opened<Ask>().OnClickOk();
        Assert.True(Play.Until(() => Active == ReefScene.RESTART), "the restart");
        // The confirmation sends the account's status as the int of DisconnectType.delete; the
        // server marks the account deleted and Account.Read finds nothing saved on the device.
        Assert.Equal(((int)DisconnectType.delete).ToString(), Last("login_new/disUserInfo")["u_status"]);
        Assert.True(server.accounts.Single().deleted);
        Assert.Null(Account.Read());
    }

    [Fact]
    public void J10_TitleAfterAFailedPingEndsTheActionThatAsked()
    {
        var setting = Settings("title");
        var settings = Resources.Load<ReefSettings>("ReefSettings");
        string live = settings.__devServerUri;
        // The URI is made unreachable only after the lobby was reached, so the delete's ping is
        // what fails.
        settings.__devServerUri = "http://127.0.0.1:9/";
        setting.OnClickRemoveAccount();
        Opened<Ask>().OnClickOk();
        NetworkAlarm alarm = null;
        Assert.True(Play.Until(() => (alarm = Shown<NetworkAlarm>()) != null && alarm.gameObject.activeSelf), "the alarm");
        settings.__devServerUri = live;
        // With the live URI restored, Title goes to the restart instead of retrying.
        alarm.OnTitle();
        Assert.True(Play.Until(() => Active == ReefScene.RESTART), "the restart");
        // Thirty frames later the delete has still not been sent and the server's account is
        // intact: the asking action was ended, not resent.
        EngineLoop.RunFrames(30);
        Assert.Empty(server.api.Received("login_new/disUserInfo"));
        Assert.False(server.accounts.Single().deleted);
    }

    [Fact]
    public void J16_TheSettingsOpenTheTerms()
    {
        Settings("terms").OnClickTerms();
        // The terms page's URL is among those UniWebView was asked to open.
        Assert.Contains("http://s.game.example/web/legal/rules.html", UniWebView.OpenedUrls);
    }

    [Fact]
    public void J17_RepatchAsksThenQuitsToDownloadAgain()
    {
        Settings("repatch").OnClickRepatch();
        // No quit before the confirmation; its OK both requests the quit and sets
        // ReefPrefs.repatch.
        Assert.False(EngineLoop.quitRequested);
        Opened<PopupAskRepatch>().OnClickOk();
        Assert.True(EngineLoop.quitRequested);
        Assert.True(ReefPrefs.repatch);
    }

    [Fact]
    public void J18_QuitAsksFirst()
    {
        Lobby("quit");
        Play.Shown<Menu>().OnClickOption();
        Opened<PopupOption>().OnClickGameOver();
        Assert.False(EngineLoop.quitRequested);
        Opened<Ask>().OnClickOk();
        Assert.True(EngineLoop.quitRequested);
    }

    // ---- the inventory (the menu's inventory button)

    PopupInventory Inventory(string nickname, Func<Item> give)
    {
        Lobby(nickname);
        Item item = give();
        Play.Shown<Menu>().OnClickInventory();
        var inven = Play.Shown<PopupInventory>();
        // The tab is picked from the item's type: core items on the core tab, all others on the
        // usable tab.
        inven.OnClickFilter(item.data.type == ItemType.CORE ? "core" : "usable");
        EngineLoop.RunFrames(3);
        inven.OnSelectItem(item);
        return inven;
    }

    [Fact]
    public void J38_TheInventoryListsTheTabsItems()
    {
        Lobby("inven");
        Give("11", "1001", 2);
        Give("12", "1002", 5);
        Play.Shown<Menu>().OnClickInventory();
        var inven = Play.Shown<PopupInventory>();
        // Two usable stacks list in the order given on the opening tab; the core tab holds none,
        // so its first row is null.
        Assert.Equal("1001", inven.list.GetItem(0).no);
        Assert.Equal("1002", inven.list.GetItem(1).no);
        inven.OnClickFilter("core");
        Assert.Null(inven.list.GetItem(0));
    }

    [Fact]
    public void J39_UsingAnItemSendsItsCount()
    {
        var inven = Inventory("use", () => Give("7", "1001", 1));
        inven.OnClickUseItem();
        Play.Shown<PopupUseItem>().OnClickUse();
        // The single item is used up, so the inventory no longer finds 1001, and the locker is
        // gone.
        Assert.True(Play.Until(() => Reef.user.inventory.FindItem("1001") == null && !Locked), "used");
        Assert.Equal("1", Last("item/setUsingItem")["item_cnt_0"]);
    }

    // Selling a stack counts its price on the sell popup, not on the inventory's sell-all total, and gives its gold.
    [Fact]
    public void J40_SellingTheStackCountsItsOwnPriceAndGivesItsGold()
    {
        var inven = Inventory("sell", () => Give("8", "1003", 10));
        int gold = Reef.user.gold;
        // The sell-all total is read before the sale, to check the stack's own price leaves it
        // unchanged.
        string total = inven.mSellAll.price.text;
        inven.OnClickSellItem();
        var sell = Play.Shown<PopupSellItem>();
        sell.OnClickAll();
        // Ten times the item's sellGold in #,0 format: a sellGold of 150 would give 1500, shown as
        // 1,500 where the group separator is a comma.
        string price = string.Format("{0:#,0}", 10 * ItemSheet.sheet.GetItem("1003").sellGold);
        Assert.True(Play.Until(() => sell.price.text == price), "the price");
        Assert.Equal(total, inven.mSellAll.price.text);
        sell.OnClickSell();
        Assert.True(Play.Until(() => sell == null), "sold");
        Assert.Equal("10", Last("item/delItemInfo")["item_cnt_0"]);
        Assert.True(Reef.user.gold > gold);
    }

    // Sell-all locks the five tabs, lists a line a ticked item (ten at most), and no blank one, and sends those ten.
    [Fact]
    public void J41_SellAllLocksTheTabsAndListsAndSendsAtMostTenItems()
    {
        System.Collections.Generic.List<Item> items = null;
        // Twelve single items, s0 to s11, cycling through 6001, 6002 and 6003; the first of them
        // is the one the inventory selects.
        var inven = Inventory("sellall", () => (items = Enumerable.Range(0, 12).Select(i => Give("s" + i, "600" + (i % 3 + 1), 1)).ToList())[0]);
        inven.OnClickSellAll();
        // Sell-all mode disables all five tab buttons.
        Assert.Equal(new[] { false, false, false, false, false }, inven.tgButtons.Select(b => b.interactable));
        foreach (var item in items) inven.OnCheckItem(item);
        // All twelve are ticked, yet the panel shows ten lines.
        Assert.Equal(10, inven.mSellAll.GetComponentsInChildren<ItemText>().Length);
        inven.OnClickSellAllItem();
        Play.Shown<PopupWarningSellAll>().OnClickOkay();
        Assert.True(Play.Until(() => server.api.Received("item/delItemInfo").Count == 1), "sold");
        // The request numbers its items from i_num_0: i_num_9 is the tenth, and no i_num_10 was
        // sent.
        Assert.NotNull(Last("item/delItemInfo")["i_num_9"]);
        Assert.Null(Last("item/delItemInfo")["i_num_10"]);
    }

    [Fact]
    public void J42_DisassemblingACoreAsksThenSends()
    {
        // A core stack under i_num 9; once confirmed, the disassembly sends that i_num as i_num_0.
        var inven = Inventory("core", () => Give("9", "5001", 1));
        inven.OnClickDisassemble();
        Play.Shown<Ask>().OnClickOk();
        Assert.True(Play.Until(() => Reef.user.inventory.FindItem("5001") == null), "taken");
        Assert.Equal("9", Last("item/delCardInfo")["i_num_0"]);
    }

    // ---- the pocket (the main menu), boxes, expeditions, special shop (the navigation), chat

    [Fact]
    public void J43_ThePocketSetsASlotAndShowsItsToast()
    {
        Lobby("pocket");
        Give("21", "2001", 3);
        SetTheFirstPocketSlot();
        Assert.Equal("21", Last("battle_item/setBattleItem")["i_num_0"]);
        // The slot now holds the stack's i_num, and the toast confirms it.
        Assert.Equal("21", Reef.user.pocket.GetSlot(0).inum);
        Assert.Equal(GameString.GetString("msg_setpocket"), Play.Shown<ToastMessage2>().text.text);
    }

    // A refused slot keeps what it held.
    [Fact]
    public void J43_ARefusedPocketSlotKeepsWhatItHeld()
    {
        Lobby("pocket");
        Give("21", "2001", 3);
        // The pocket request gets an error code; the slot's inum stays "0", as it was before the
        // request.
        server.api.errors["battle_item/setBattleItem.php"] = "9999";
        SetTheFirstPocketSlot();
        Assert.Equal("0", Reef.user.pocket.GetSlot(0).inum);
    }

    // The pocket from the main menu: its first slot takes the first battle item, and the request is answered.
    void SetTheFirstPocketSlot()
    {
        PopupMenuContents.ShowPopup(MenuContentsType.Menu).OnClickItemPocket();
        var pocket = Play.Shown<PopupItemPocket>();
        // The first slot opens the selector, whose first listed item is selected and then
        // confirmed.
        pocket.OnClickSlot(pocket.slots[0].GetComponent<UISlotHandler>());
        var selector = Play.Shown<PopupItemSelector>();
        selector.OnSelectItem(selector.list.GetItem(0));
        selector.OnClickSelectItem();
        // Waits for the one request and the locker's release before the caller reads the slot.
        Assert.True(Play.Until(() => server.api.Received("battle_item/setBattleItem").Count == 1 && !Locked), "sent");
    }

    [Fact]
    public void J44_ABoxSlotShowsItsBoxByItsStateWithItsOddsAndSendsItsRequest()
    {
        Lobby("box");
        var slots = Play.Shown<MainUI>().boxes;
        // (the stand-in answers every request with empty slots)
        Reef.user.boxes.SetBox(Box(1, 0, 0));
        // Start and end 0 make a box that has not started, so its slot opens the wait popup.
        slots[1].OnClickBox();
        var wait = Opened<PopupWaitBox>();
        // its odds: a line and a list a group of its row (4001: three groups), and no blank one
        wait.OnClickProbability();
        var odds = Play.Shown<PopupProbabilityInfo>();
        Assert.Equal(3, odds.GetComponentsInChildren<Utility.ProbabilityText>().Length);
        Assert.Equal(3, odds.GetComponentsInChildren<Utility.UIGroupProbabilityList>().Length);
        odds.OnClickClose();
        wait.OnClickOpen();
        // Waiting for box 1 to empty waits for the reply to the start.
        Assert.True(Play.Until(() => Reef.user.boxes.GetBox(1).isEmpty), "started");
        Assert.Equal("1", Last("box/setOpenBoxStart")["box_idx"]);

        // Started ten seconds ago and ending in a hundred: an opening box, whose slot offers the
        // titans' unlock.
        Reef.user.boxes.SetBox(Box(1, RealTime.second - 10, RealTime.second + 100));
        slots[1].OnClickBox();
        Opened<PopupOpenBox>().OnClickUnlock();
        Assert.True(Play.Until(() => Reef.user.boxes.GetBox(1).isEmpty), "unlocked");
        Assert.Equal("1", Last("box/setTitanBoxStart")["box_idx"]);

        // While box 1 opens, box 2 waits: only the titans' unlock is offered.
        Reef.user.boxes.SetBox(Box(1, RealTime.second - 10, RealTime.second + 100));
        Reef.user.boxes.SetBox(Box(2, 0, 0));
        slots[2].OnClickBox();
        // No wait popup for box 2 while box 1 is opening.
        Assert.Null(Shown<PopupWaitBox>());
        Opened<PopupUnlockBox>().OnClickUnlock();
        Assert.True(Play.Until(() => Reef.user.boxes.GetBox(2).isEmpty), "unlocked at once");
        Assert.Equal("2", Last("box/setTitanBoxStart")["box_idx"]);

        // Ended ten seconds ago: the end popup, whose confirmation sends setOpenBoxEnd.
        Reef.user.boxes.SetBox(Box(1, RealTime.second - 100, RealTime.second - 10));
        slots[1].OnClickBox();
        Opened<PopupEndBox>().OnClickConfirm();
        Assert.True(Play.Until(() => Reef.user.boxes.GetBox(1).isEmpty), "opened");
        Assert.Equal("1", Last("box/setOpenBoxEnd")["box_idx"]);
    }

    // A system popup, once it has come in (a tap before that is overtaken by its opening tween).
    static T Opened<T>() where T : PopupBase
    {
        var popup = Play.Shown<T>();
        EngineLoop.RunFrames(30);
        return popup;
    }

    static BoxResponse Box(int idx, int start, int end)
    {
        // Builds box idx as a server reply would: keys carry the index as a suffix and times go as
        // strings of seconds, so Box(2, 0, 0) fills item_no_2 with the sheet's first box and
        // s_dtm_2 and e_dtm_2 with "0".
        var r = new BoxResponse(idx);
        r.FromJson(new System.Collections.Generic.Dictionary<string, object> {
            { "item_no_" + idx, BoxItemSheet.sheet.GetAllItems().First().no }, { "s_dtm_" + idx, start.ToString() }, { "e_dtm_" + idx, end.ToString() } });
        return r;
    }

    [Fact]
    public void J47_RenewingTheExpeditionsPaysItsPrice()
    {
        Lobby("renew");
        Play.Shown<Menu>().OnClickNavigation();
        Play.Shown<PopupNavigation>().OnClickExpedition();
        var popup = Play.Shown<PopupExpedition>();
        // With resetCount 1 the renewal costs twice the lab level's e_val, paid in gold.
        Reef.user.expedition.resetCount = 1;
        popup.OnClickRenewExpeditions();
        Play.Shown<PopupRenewExpedition>().OnClickOk();
        Assert.True(Play.Until(() => Reef.user.expedition.resetCount == 2), "renewed");
        var price = ExpeditionRefreshSheet.sheet.GetItem(Reef.user.lab.expeditionLv);
        // An e_val of 500 would send "1000"; the count rises to 2 and the gold falls from the
        // lobby's 10000 by that amount.
        Assert.Equal((price.e_val * 2).ToString(), Last("expedition/setBuyExpeditionList")["value"]);
        Assert.Equal(((int)MoneyType.GOLD).ToString(), Last("expedition/setBuyExpeditionList")["type"]);
        Assert.Equal(10000 - price.e_val * 2, Reef.user.gold);
    }

    [Fact]
    public void J48_J66_TwoExpeditionsStartWithAHeroSeatedAndEachEndsExpFollowsItsOwnMissionsTime()
    {
        Lobby("expedition");
        // AP is set before the starts, whose sent AP is checked in the loop below.
        Reef.user.ap = 100;
        // The missions, back as the server answers them once their time is up.
        string start = File.ReadAllText(Path.Combine(Play.root, "stubs", "Server", "replies", "expedition", "setExpeditionStart.json"));
        // Replacing {now+3600} with {now} makes the missions due at once, so both can be ended in
        // the loop.
        server.api.replies["expedition/setExpeditionStart.php"] = start.Replace("{now+3600}", "{now}");
        // Two heroes who are not the main party's only one, a party each.
        Reef.user.AddorUpdateCharacter(new CharacterResponse { char_no = "1031", rank = RankType.C, lv = 1, skill_lv_0 = 1 });
        Reef.user.AddorUpdateCharacter(new CharacterResponse { char_no = "1051", rank = RankType.C, lv = 1, skill_lv_0 = 1 });
        Play.Shown<Menu>().OnClickNavigation();
        Play.Shown<PopupNavigation>().OnClickExpedition();
        var board = Play.Shown<PopupExpedition>();
        // The first mission on offer goes with party 0; the next (after the one under way) with party 1.
        var missions = new[] { Expedite(board, 0, "1031"), Expedite(board, 1, "1051") };

        // Each party's end sends the exp tier of its own mission's hours (the table's missions take 1, 2 and 6).
        for (int no = 0; no < 2; no++)
        {
            // The running mission whose expedition_no is the party number is the cell to tap,
            // wherever the board lists it.
            board.list.grid.GetComponentsInChildren<UIExpeditionSlot>().First(s => s.expedition.isDoing && s.expedition.expedition_no == no).OnClick();
            var setting = Play.Shown<PopupExpeditionSetting>();
            // The start sent as ap the mission's AP plus its party's cost, as the setting popup
            // shows it now.
            Assert.Equal((missions[no].ap + setting.party.cost).ToString(), server.api.Received("expedition/setExpeditionStart")[no]["ap"]);
            setting.OnClickEnd();
            int ended = no + 1;
            // Waits for this party's end request and its clear image.
            Assert.True(Play.Until(() => server.api.Received("expedition/setExpeditionEnd").Count == ended && setting.clearImg.activeSelf), "ended");
            Reef.user.expMgr.ExecutePlayerExpUpAll();
            Assert.True(Play.Until(() => server.api.Received("player/setPlayerExp").Count == ended), "the exp");
            // The exp type is named by the mission's hours: a time of 7200 gives EXPEDITION_2,
            // parsed to its enum and sent as its int.
            Assert.Equal(((int)Enum.Parse<PlayerExpType>("EXPEDITION_" + missions[no].time / 3600)).ToString(), Last("player/setPlayerExp")["type"]);
            // Taps any reward popup until the setting popup closes, leaving the board for the next
            // party.
            Assert.True(Play.Until(() =>
            {
                var reward = Shown<PopupItemResponseReward>();
                if (reward != null) reward.OnClickOk();
                return setting == null;
            }), "closed");
        }
    }

    // The board's cell at index started with the hero seated first in its party; the mission sent.
    ExpeditionData Expedite(PopupExpedition board, int index, string charNo)
    {
        board.list.grid.GetComponentsInChildren<UIExpeditionSlot>()[index].OnClick();
        var setting = Play.Shown<PopupExpeditionSetting>();
        // its clear image and effects wait until an expedition ends
        Assert.False(setting.clearImg.activeSelf || setting.fullEffect.activeSelf || setting.clearEff.activeSelf);
        // The first seat opens the member selector, where the hero given is chosen.
        setting.OnClickSlot(setting.slots[0].GetComponent<UISlotHandler>());
        Play.Shown<PopupMemberSelector>().OnClickMember(Reef.user.characters[charNo]);
        setting.OnClickStart();
        // index + 1 starts have reached the server by then, and the setting popup is gone.
        Assert.True(Play.Until(() => server.api.Received("expedition/setExpeditionStart").Count == index + 1 && setting == null), "started");
        Assert.Equal(charNo, Last("expedition/setExpeditionStart")["char_no_0"]);
        Assert.Equal(index.ToString(), Last("expedition/setExpeditionStart")["expedition_no"]);
        // The mission is looked up by the mission_no the request carried, giving the caller its
        // time and AP.
        return Expedition.FindMission(Last("expedition/setExpeditionStart")["mission_no"]);
    }

    SpecialShopScene SpecialShop(string nickname)
    {
        Lobby(nickname);
        Play.Shown<Menu>().OnClickNavigation();
        Opened<PopupNavigation>().OnClickSpecialShop();
        var shop = Play.Shown<SpecialShopScene>();
        // Waits for the goods request, then a few frames for the goods to be listed.
        Assert.True(Play.Until(() => server.api.Received("shop/getSpecialItemList").Count == 1), "the goods");
        EngineLoop.RunFrames(5);
        return shop;
    }

    [Fact]
    public void J57_TheSpecialShopBuysItsGoodsAndResets()
    {
        var shop = SpecialShop("special");
        Reef.user.ap = 200;
        shop.OnClickBuy(0);
        Assert.True(Play.Until(() => server.api.Received("shop/setBuySpecialItem").Count == 1 && !Locked), "bought");
        // The first good costs 100 AP, so 200 leaves 100.
        Assert.Equal(100, Reef.user.ap);

        shop.OnClickReset();
        var reset = Opened<PopupSpecialShopReset>();
        // The first reset costs 100, shown on the popup and sent as value.
        Assert.Equal("100", reset.moneyValue.text);
        reset.OnClickOk();
        Assert.True(Play.Until(() => Reef.user.specialResetCnt == 1), "reset");
        Assert.Equal("100", Last("shop/setSpecialShopReset")["value"]);
        Play.Back();
    }

    [Fact]
    public void J56_AShortageLeadsToTheItemShop()
    {
        var special = SpecialShop("short");
        Reef.user.ap = 0;
        // With no AP the buy gives the shortage popup, whose OK opens the item shop.
        special.OnClickBuy(0);
        Opened<Shortage>().OnClickOk();
        var shop = Play.Shown<PopupItemShop>();
        Assert.True(Play.Until(() => shop.IsInited()), "the goods");
        Reef.user.ap = 500;
        shop.OnClickBuy(0);
        Assert.True(Play.Until(() => server.api.Received("shop/setBuyShopItem").Count == 1 && !Locked), "bought");
        // Buying there with 500 leaves 400, and no special-shop purchase was sent.
        Assert.Equal(400, Reef.user.ap);
        Assert.Empty(server.api.Received("shop/setBuySpecialItem"));
    }

    // ---- the lobby's menus

    [Fact]
    public void J63_TheMenuShowsItsContentsAndTheMemberShortcut()
    {
        Lobby("menus");
        // With reviewVer set, the event button shows eventMenu2 alone.
        ReefSettings.reviewVer = true;
        Play.Shown<Menu>().OnClickEvent();
        var menu = Play.Shown<PopupMenuContents>();
        Assert.True(menu.eventMenu2.activeSelf);
        Assert.False(menu.eventMenu.activeSelf || menu.battleMenu.activeSelf || menu.mainMenu.activeSelf);
        // The member shortcut opens the roster and closes the menu.
        menu.OnClickMember();
        Assert.NotNull(Play.Shown<PopupMembers>());
        Assert.True(Play.Until(() => menu == null, 10), "the menu closes");
    }

    // ---- the boxes an area drops

    // The story map's first field (Play.FirstField), the main party's hero strong enough to win on its own.
    PopupAreaSelect FirstField(string nickname)
    {
        Lobby(nickname);
        // Level 30 with exactly level 30's char_exp from the exp table; battleAuto is on and
        // Random is seeded, so the battle plays without input and its random draws repeat.
        Reef.user.AddorUpdateCharacter(new CharacterResponse { char_no = "1021", lv = 30, exp = ExpSheet.sheet.GetItem(30).char_exp, skill_lv_0 = 1 }, false);
        ReefPrefs.battleAuto = true;
        UnityEngine.Random.InitState(21);
        return Play.FirstField();
    }

    [Fact]
    public void J44_ABoxAnAreaDropsIsToldOfAndLandsOnTheShelf()
    {
        var areas = FirstField("drop");
        string box = BoxItemSheet.sheet.GetAllItems().First().no;
        string end = File.ReadAllText(Path.Combine(Play.root, "stubs", "Server", "replies", "area", "setAreaEnd.json"));
        // The area-end reply's item_no_1 is given the sheet's first box, so the clear drops that
        // box.
        server.api.replies["area/setAreaEnd.php"] = end.Replace("\"item_no_1\":\"0\"", "\"item_no_1\":\"" + box + "\"");
        areas.OnSelectArea(0);
        // Waits for the reward popup that comes with the clear.
        Assert.True(Play.Until(() => Shown<PopupItemResponseReward>() != null, 20000), "cleared");
        Opened<PopupItemResponseReward>().OnClickOk();
        // Once the reward is dismissed, box slot 1 holds the dropped box.
        Assert.Equal(box, Reef.user.boxes.GetBox(1).box_no);
        Opened<PopupDropBox>().OnClickOk();
        var view = Play.Shown<PopupNewBox>();
        // The new-box view shows the very box in slot 1.
        Assert.Same(Reef.user.boxes.GetBox(1), view.box);
        view.OnClickOk();
        Assert.True(Play.Until(() => SceneManager.GetActiveScene().name == ReefScene.SELECT), "back to the map");
    }

    [Fact]
    public void J44_WithEveryBoxSlotTakenAnAreaStartsAfterTheWarning()
    {
        var areas = FirstField("full");
        // Boxes 1 to 4 are all set, leaving no free slot for a drop.
        for (int i = 1; i < 5; i++) Reef.user.boxes.SetBox(Box(i, 0, 0));
        areas.OnSelectArea(0);
        // The warning's OK still starts the area.
        Opened<PopupWarningNoBoxslot>().OnClickOk();
        Assert.True(Play.Until(() => server.api.Received("area/setAreaStart").Count == 1), "started");
    }
}
