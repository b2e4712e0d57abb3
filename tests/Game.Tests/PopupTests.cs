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

    // Plays the dialog on screen to its end, a click a line.
    static void ReadDialog()
    {
        Assert.True(Play.Until(() => Shown<PopupDialog>() != null, 60), "a dialog opens");
        var dialog = Shown<PopupDialog>();
        Assert.True(Play.Until(() => { if (dialog != null) dialog.OnClick(); return dialog == null; }, 600), "the dialog ends");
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

}
