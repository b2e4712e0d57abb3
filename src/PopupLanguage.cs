/*
 * Popup for picking the game's language. It highlights the toggle matching the saved preference.
 * Picking Korean or Japanese stores the choice, re-initialises the game strings and re-activates
 * key and font texts. The CurrentTg setter keeps one toggle on at a time.
 */
using System;
using UnityEngine;
using Galrarel;

[Version("v4")]
public class PopupLanguage : SystemPopup
{
    public UIToggle tgKorean;
    public UIToggle tgJapanese;
    public UIToggle tgEnglish;
    UIToggle currentTg;
    /// <summary>
    /// The setter switches the previous toggle off and the new one on.
    /// </summary>
    UIToggle CurrentTg
    {
        get
        {
            return currentTg; 
        }
        set
        {
            if (currentTg != null)
                currentTg.isOn = false;
            currentTg = value;
            if (currentTg != null)
                currentTg.isOn = true;
        }
    }
    public System.Action onClose;

    public static PopupLanguage ShowPopup()
    {
        PopupLanguage popup = Show<PopupLanguage>("popup language");
        popup.Init();
        return popup;
    }

    public override bool IsInited()
    {
        return true;
    }

    /// <summary>
    /// Any saved language other than the three listed is treated as a Korean selection, which also
    /// stores and applies it.
    /// </summary>
    private void Init()
    {
        switch (ReefPrefs.language)
        {
            case SystemLanguage.Korean:
                CurrentTg = tgKorean;
                break;
            case SystemLanguage.Japanese:
                CurrentTg = tgJapanese;
                break;
            case SystemLanguage.English:
                CurrentTg = tgEnglish;
                break;
            default:
                OnKorean();
                break;
        }
    }

    public void OnKorean()
    {
        ReefPrefs.language = SystemLanguage.Korean;
        Galrarel.GameString.Initialize();
        KeyText.ReActive();
        FontText.ReActive();
        CurrentTg = tgKorean;
    }

    public void OnEnglish()
    {
        CurrentTg = tgEnglish;
    }

    public void OnJapanese()
    {
        ReefPrefs.language = SystemLanguage.Japanese;
        Galrarel.GameString.Initialize();
        KeyText.ReActive();
        FontText.ReActive();
        CurrentTg = tgJapanese;
    }

    /// <summary>
    /// onClose runs before the popup is destroyed; Escape takes the same path.
    /// </summary>
    public void OnCancel()
    {
        if (onClose != null)
        {
            onClose();
        }
        Destroy(gameObject);
    }

    public override bool OnEscape()
    {
        OnCancel();
        return true;
    }
}
