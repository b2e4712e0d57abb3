// Popups, dialogs, menus and the lobby's modules (issue 7): every popup opens on its blank prefab and closes; the jobs
// that go through the screens, called through the popups' own handlers as a tap would, on the engine's frame loop and,
// where they send a request, against the stand-in server.
using System;
using System.Linq;
using System.Reflection;
using Galrarel;
using StandIn;
using UnityEngine;
using Xunit;

[Collection("engine")]
public class PopupTests : IDisposable
{
    StandInServer server;
    readonly string data;

    public PopupTests()
    {
        data = Play.Fresh();
        Reef.CleanUser();
        new GameObject("strings").AddComponent<GameString>();
        new GameObject("screen").AddComponent<ReefScreen>();
        new GameObject("toast").AddComponent<Toast>();
        Layers();
    }

    public void Dispose()
    {
        if (server != null) server.Stop();
        EngineLoop.Reset();
    }

    // The stand-in server, and a player it has issued an account to.
    void SignedUp()
    {
        server = Play.Server();
        Resources.Load<ReefSettings>("ReefSettings").__devServerUri = server.serverUri;
        Reef.Initialize();
        Reef.CleanUser();
        new GameObject("push").AddComponent<RemoteNotification>();
        var req = Reef.AddUser("tester");
        Assert.True(Play.Until(() => req.keepWaiting == false) && !req.isError, "sign-up");
    }

    // The images and models the screens show (the stand-in patch server's bundles), once signed up.
    void Images()
    {
        PatchServer.uri = server.patchServerUri;
        LocalPath.path = data;
        bool done = false;
        CoroutineRunner.Start(Prepare(() => done = true));
        Assert.True(Play.Until(() => done), "images");
    }

    static System.Collections.IEnumerator Prepare(Action done)
    {
        yield return AssetBundleManager.Initialize(false);
        yield return ImagePool.Prepare();
        yield return ModelPool.Prepare();
        done();
    }

    // The tables a job reads, from src/DB.
    static void Sheets(params IDataBox[] sheets)
    {
        DBPath.path = System.IO.Path.Combine(Play.root, "src");
        bool done = false;
        CoroutineRunner.Start(Load(new DBHelper(), sheets, () => done = true));
        Assert.True(Play.Until(() => done), "tables");
    }

    static System.Collections.IEnumerator Load(DBHelper helper, IDataBox[] sheets, Action done)
    {
        yield return helper.Initialize();
        foreach (var s in sheets) { yield return s.Load(helper); s.Init(); }
        done();
    }

    // PopupLayer and SystemLayer as a scene's prefab holds them: each with its cover among its children.
    internal static void Layers()
    {
        var pgo = new GameObject("popup layer");
        pgo.SetActive(false);
        var pl = pgo.AddComponent<PopupLayer>();
        pl.bg.transform.SetParent(null);
        pl.cover = Child<UICover>(pgo);
        pgo.SetActive(true);

        var sgo = new GameObject("system layer");
        sgo.SetActive(false);
        var sl = sgo.AddComponent<SystemLayer>();
        sl.cover = Child<UICover>(sgo);
        sl.prefPopup = Resources.Load<Ask>("popup ask");
        sl.prefAlarm = Resources.Load<Alarm>("popup alarm");
        sl.prefShortage = Resources.Load<Shortage>("popup shortage");
        sgo.SetActive(true);
    }

    static T Child<T>(GameObject parent) where T : Component
    {
        var go = new GameObject(typeof(T).Name);
        go.transform.SetParent(parent.transform, false);
        return go.AddComponent<T>();
    }

    // The popup's parts of the game's own types are found among the objects already there (as the engine fills a
    // prefab): one of each that is not there yet.
    internal static void Parts(Type popup)
    {
        for (Type t = popup; t != null && t != typeof(PopupBase); t = t.BaseType)
            foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
            {
                Type ft = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
                if (ft.Assembly != typeof(PopupBase).Assembly || ft.IsAbstract || !typeof(Component).IsAssignableFrom(ft)) continue;
                var find = typeof(UnityEngine.Object).GetMethod("FindObjectOfType", Type.EmptyTypes).MakeGenericMethod(ft);
                if (find.Invoke(null, null) == null) new GameObject(ft.Name).AddComponent(ft);
            }
    }

    internal static T Shown<T>() where T : Component
    {
        return UnityEngine.Object.FindObjectOfType<T>();
    }

    [Fact]
    public void EveryPopupOpensOnItsBlankPrefabAndCloses()
    {
        var popups = typeof(PopupBase).Assembly.GetTypes()
            .Where(t => typeof(PopupBase).IsAssignableFrom(t) && !t.IsAbstract && !t.IsGenericType).ToList();
        Assert.NotEmpty(popups);
        foreach (var t in popups)
        {
            Parts(t);
            PopupBase popup;
            // The training popup redraws its training every step, so it opens through its Show with an empty slot.
            if (t == typeof(PopupTraining)) popup = PopupTraining.Show(new TrainingItem(0));
            else
            {
                popup = (PopupBase)UnityEngine.Object.Instantiate(Resources.Load(t.Name, t));
                // Opened as its own Show opens it: with the 3D preview where it has one.
                if (t.GetMethod("OnPreview").DeclaringType == t) popup.OnPreview();
                if (popup is SystemPopup) SystemLayer.Add(popup, false);
                else PopupLayer.Add(popup);
            }
            EngineLoop.RunFrames(3);
            Assert.True(popup.transform.parent != null, t.Name + " is on its layer");
            popup.Destroy(popup.gameObject);
            Assert.True(Play.Until(() => popup == null, 30), t.Name + " closes");
            Assert.True(EngineLoop.exceptions.Count == 0, t.Name + ": " + string.Join("\n", EngineLoop.exceptions));
        }
    }

    [Fact]
    public void LanguageIsSavedAndTheStringsReload()
    {
        var label = new GameObject("label");
        label.SetActive(false);
        var key = label.AddComponent<KeyText>();
        key.key = "label_warning";
        key.text = label.AddComponent<TMPro.TextMeshProUGUI>();
        label.SetActive(true);
        Assert.Equal("label_warning", key.text.text);

        Parts(typeof(PopupLanguage));
        var popup = PopupLanguage.ShowPopup();
        popup.OnKorean();

        Assert.Equal((int)SystemLanguage.Korean, PlayerPrefs.GetInt("key.set.lan", -1));
        Assert.Equal("警告", key.text.text);
        Assert.True(popup.tgKorean.isOn);
    }

    [Fact]
    public void QuitAsksFirst()
    {
        PopupOption.ShowPopup().OnClickGameOver();
        EngineLoop.RunFrames(2);
        Assert.False(EngineLoop.quitRequested);
        Shown<Ask>().OnClickOk();
        Assert.True(EngineLoop.quitRequested);
    }

    [Fact]
    public void SettingsOpenTheLegalPages()
    {
        PopupOption.ShowPopup().OnClickSetting();
        EngineLoop.RunFrames(2);
        Shown<PopupGameSetting>().OnClickTerms();
        Assert.Contains("http://s.game.example/web/legal/rules.html", UniWebView.OpenedUrls);
    }

    [Fact]
    public void LogOutAsksThenLoadsTheRestartScene()
    {
        SignedUp();
        Images();
        Parts(typeof(PopupUserInfo));
        var info = PopupUserInfo.ShowPopup();
        info.OnClickLogoutGoogle();
        EngineLoop.RunFrames(2);
        Assert.NotEqual("01 restart", ReefScene.currentScene);
        Shown<Ask>().OnClickOk();
        Assert.True(Play.Until(() => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "01 restart", 120));
    }

    [Fact]
    public void GroupNameChangeIsSentAndShown()
    {
        SignedUp();
        Images();
        Parts(typeof(PopupUserInfo));
        var info = PopupUserInfo.ShowPopup();
        Assert.Equal("tester", info.nname_l.text);
        info.OnClickChangeGroupName();
        new GameObject("words").AddComponent<Curse>();
        Curse.Initialize();
        var change = Shown<PopupChangeGname>();
        change.input.text = "guild";
        change.OnClickOk();
        Assert.True(Play.Until(() => info.gname.text == "guild"), "the profile shows the new group name");
        Assert.Equal("guild", server.api.Received("login_new/setUserInfo.php").Last()["g_nm"]);
    }

    [Fact]
    public void TakeoverKeyIsIssuedAndShown()
    {
        SignedUp();
        PopupGetTakeoverKeyWarning.ShowPopup().OnClickOk();
        var key = Shown<PopupGetTakeoverKey>();
        key.OnClickOk();
        Assert.True(Play.Until(() => key.pw.text != ""), "the key arrives");
        Assert.Equal(Reef.user.account.id, key.id.text);
        Assert.False(key.OkButton.activeSelf);
    }

    [Fact]
    public void ShopBuysOnlyWhatThePlayerCanPay()
    {
        SignedUp();
        Parts(typeof(PopupItemShop));
        Reef.user.ap = 0;
        SystemLayer.ShowShortage(MoneyType.AP);
        Shown<Shortage>().OnClickOk();
        var shop = Shown<PopupItemShop>();
        Assert.True(Play.Until(() => shop.IsInited()), "the goods are listed");

        BuyShortThenPaid(() => shop.OnClickBuy(0), "shop/setBuyShopItem.php", 500);
        Assert.Equal(400, Reef.user.ap);
    }

    // A buy the player cannot pay opens the shortage notice and sends nothing; with ap it is bought and shown.
    void BuyShortThenPaid(Action buy, string target, int ap)
    {
        buy();
        EngineLoop.RunFrames(3);
        Assert.NotNull(Shown<Shortage>());
        Assert.Empty(server.api.Received(target));
        Reef.user.ap = ap;
        buy();
        Assert.True(Play.Until(() => Shown<PopupItemResponseReward>() != null), "the bought goods are shown");
    }

    [Fact]
    public void LobbyMenusAndTheMemberShortcut()
    {
        ReefSettings.reviewVer = true;
        Parts(typeof(PopupMenuContents));
        // The prefab holds every menu hidden; opening shows the asked one.
        var prefab = Resources.Load<PopupMenuContents>("popup menu contents");
        prefab.eventMenu.SetActive(false);
        prefab.eventMenu2.SetActive(false);
        var menu = PopupMenuContents.ShowPopup(MenuContentsType.Event);
        Assert.True(menu.eventMenu2.activeSelf);
        Assert.False(menu.eventMenu.activeSelf);

        new GameObject("manager").AddComponent<LobbyScene>();
        Parts(typeof(PopupMembers));
        menu.OnClickMember();
        EngineLoop.RunFrames(2);
        Assert.NotNull(Shown<PopupMembers>());
        Assert.True(menu == null);
    }

    [Fact]
    public void EventBannerGoesBackToTheList()
    {
        Parts(typeof(PopupEventList));
        Parts(typeof(PopupEventBanner));
        var info = new EventInfoResponse { banner_no = 7, url1 = "event_7" };
        PopupEventBanner.ShowPopup(info).OnClickBack();
        Assert.True(Play.Until(() => Shown<PopupEventBanner>() == null, 30), "the banner closes");
        Assert.NotNull(Shown<PopupEventList>());
    }

    // Plays the dialog on screen to its end, a click a line.
    static void ReadDialog()
    {
        Assert.True(Play.Until(() => Shown<PopupDialog>() != null, 60), "a dialog opens");
        var dialog = Shown<PopupDialog>();
        Assert.True(Play.Until(() => { if (dialog != null) dialog.OnClick(); return dialog == null; }, 600), "the dialog ends");
    }

    [Fact]
    public void MailShowsEachPostInTurn()
    {
        SignedUp();
        Parts(typeof(PopupMessage));
        new GameObject("post").AddComponent<PostChecker>();
        Assert.True(Play.Until(() => Shown<PopupMessage>() != null), "the first post");
        Assert.Single(server.api.Received("post/setPostInfo.php"));
        Shown<PopupMessage>().OnClickOk();
        Assert.True(Play.Until(() => Shown<PopupMessage>() == null, 60), "the only post closes");
    }

    [Fact]
    public void NoticeGoesBackToTheNoticeList()
    {
        Parts(typeof(PopupNoticeBig));
        Parts(typeof(PopupNoticeList));
        PopupNoticeBig.ShowPopup(new NoticeInfoResponse { banner_no = 3, url1 = "notice_3" }).OnClickBack();
        Assert.True(Play.Until(() => Shown<PopupNoticeBig>() == null, 30), "the notice closes");
        Assert.NotNull(Shown<PopupNoticeList>());
    }

    // J6: the signup panel's terms step.
    [Fact]
    public void TermsOkNeedsBothBoxesThenTheNicknameStepOpens()
    {
        var name = new GameObject("name").AddComponent<PopupUserName>();
        var panel = new GameObject("signup").AddComponent<PanelSignup>();
        Assert.StartsWith("利用規約", panel.termsText.text);
        panel.termCheck = new GameObject("terms box").AddComponent<UIToggle>();
        panel.pInfoCheck = new GameObject("personal box").AddComponent<UIToggle>();
        // The prefab wires each box to SetOkButtonOn.
        panel.termCheck.onValueChanged.AddListener(on => panel.SetOkButtonOn());
        panel.pInfoCheck.onValueChanged.AddListener(on => panel.SetOkButtonOn());
        panel.state = SignupState.Terms;
        Assert.True(panel.popup.activeSelf);
        Assert.False(name.gameObject.activeSelf);

        panel.termCheck.isOn = true;
        Assert.False(panel.termOkButton.interactable);
        panel.pInfoCheck.isOn = true;
        Assert.True(panel.termOkButton.interactable);
        panel.termCheck.isOn = false;
        Assert.False(panel.termOkButton.interactable);

        panel.OnClickAgreeTerms();
        Assert.Equal(SignupState.Signup, panel.state);
        Assert.False(panel.popup.activeSelf);
        Assert.True(name.gameObject.activeSelf);
    }

    // J57: scene "06.1 special shop".
    [Fact]
    public void SpecialShopListsBuysAndResets()
    {
        SignedUp();
        Parts(typeof(PopupSpecialShopReset));
        Reef.user.lastSpecialShopReset = 0;
        var shop = new GameObject("shop").AddComponent<SpecialShopScene>();
        Assert.True(Play.Until(() => Reef.user.lastSpecialShopReset != 0), "the goods are listed");
        EngineLoop.RunFrames(2);

        Reef.user.ap = 50;
        BuyShortThenPaid(() => shop.OnClickBuy(0), "shop/setBuySpecialItem.php", 150);
        Assert.Equal("1", server.api.Received("shop/setBuySpecialItem.php").Single()["goods_no"]);
        Assert.Equal(50, Reef.user.ap);

        Reef.user.ap = 100;
        shop.OnClickReset();
        var reset = Shown<PopupSpecialShopReset>();
        Assert.Equal("100", reset.moneyValue.text);
        reset.OnClickOk();
        Assert.True(Play.Until(() => Reef.user.specialResetCnt == 1), "the list is reset");
        EngineLoop.RunFrames(2);
        Assert.Equal("100", server.api.Received("shop/setSpecialShopReset.php").Single()["value"]);
        Assert.Equal(0, Reef.user.ap);
        // The reset's goods replace the list.
        Reef.user.ap = 100;
        shop.OnClickBuy(0);
        Assert.True(Play.Until(() => server.api.Received("shop/setBuySpecialItem.php").Count == 2), "the new goods are bought");
        Assert.Equal("2", server.api.Received("shop/setBuySpecialItem.php").Last()["goods_no"]);
    }
}
