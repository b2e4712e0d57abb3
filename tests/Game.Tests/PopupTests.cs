// Popups from the host's scenes: every popup opens on its prefab in the lobby and closes; the start's terms (J6) and
// language (J7) steps at the host's "01 init", called through their own handlers as a tap would.
using System;
using System.Linq;
using Galrarel;
using StandIn;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[Collection("engine")]
public class PopupTests : IDisposable
{
    StandInServer server;

    public void Dispose()
    {
        if (server != null) server.Stop();
        EngineLoop.Reset();
    }

    // The host's "01 init" for a new player, at its language step.
    PopupLanguage Init()
    {
        server = Play.Start();
        SceneManager.LoadScene(ReefScene.INIT);
        return Play.Shown<PopupLanguage>();
    }

    [Fact]
    public void EveryPopupOpensOnItsBlankPrefabAndCloses()
    {
        server = Play.Lobby("popups");
        var popups = typeof(PopupBase).Assembly.GetTypes()
            .Where(t => typeof(PopupBase).IsAssignableFrom(t) && !t.IsAbstract && !t.IsGenericType).ToList();
        Assert.NotEmpty(popups);
        foreach (var t in popups)
        {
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
            // (an earlier test's engine reset emptied the bundle lists, and the new observer throws until its first
            // load: not the popups', as in StartTests' Launch)
            var errors = EngineLoop.exceptions.Where(e => !e.ToString().Contains("AssetBundleObserver")).ToList();
            Assert.True(errors.Count == 0, t.Name + ": " + string.Join("\n", errors));
        }
    }

    [Fact]
    public void J7_TheLanguageStepSavesTheChoiceThenGoesOnToTheNickname()
    {
        var popup = Init();
        // The stored language reads as Japanese (ReefPrefs.language), so its toggle is lit.
        Assert.True(popup.tgJapanese.isOn);
        popup.OnKorean();
        Assert.Equal((int)SystemLanguage.Korean, PlayerPrefs.GetInt("key.set.lan", -1));
        Assert.True(popup.tgKorean.isOn);
        Assert.False(popup.tgJapanese.isOn);
        Assert.Equal("警告", GameString.GetString("label_warning"));

        popup.OnCancel();
        var name = Play.Shown<PanelSignup>().userName;
        Assert.True(Play.Until(() => name.onOk != null && name.gameObject.activeSelf), "the nickname step");
        Assert.Equal(InitState.Signup, Play.Shown<InitScene>().state);
    }

    // J6: the sign-up panel's terms step. Nothing in src enters it (PanelSignup.Awake goes straight to the nickname),
    // so the test sets the panel's state as its caller would.
    [Fact]
    public void J6_TermsOkNeedsBothBoxesThenTheNicknameStepOpens()
    {
        Init().OnCancel();
        var panel = Play.Shown<PanelSignup>();
        var name = panel.userName;
        Assert.True(Play.Until(() => name.onOk != null), "the nickname step");
        Assert.StartsWith("利用規約", panel.termsText.text);
        panel.state = SignupState.Terms;
        Assert.True(panel.popup.activeSelf);
        Assert.False(name.gameObject.activeSelf);

        // The scene wires each box's change to SetOkButtonOn.
        panel.termCheck.isOn = true;
        panel.SetOkButtonOn();
        Assert.False(panel.termOkButton.interactable);
        panel.pInfoCheck.isOn = true;
        panel.SetOkButtonOn();
        Assert.True(panel.termOkButton.interactable);
        panel.termCheck.isOn = false;
        panel.SetOkButtonOn();
        Assert.False(panel.termOkButton.interactable);

        panel.OnClickAgreeTerms();
        Assert.Equal(SignupState.Signup, panel.state);
        Assert.False(panel.popup.activeSelf);
        Assert.True(name.gameObject.activeSelf);
    }
}
