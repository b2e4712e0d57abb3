/*
 * Singleton host for system popups. Its children are one shared cover plus the popups, and Count
 * leaves the cover out. Static helpers build ask, alarm and shortage popups from prefabs and do
 * nothing when no instance is enabled. Whenever the children change, the cover is moved to sit
 * just below the top popup. When both this layer and the popup layer are empty, the menu refreshes
 * its new-item and notification checks.
 */
using Galrarel;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

[Version("v4")]
public class SystemLayer : MonoBehaviour
{
    /* Sigleton */
    static SystemLayer _me;

    public UICover cover;

    public Ask prefPopup;
    public Alarm prefAlarm;
    public Shortage prefShortage;

    #region static method
    public static void ShowPopup(string title, string message, System.Action cbOk, System.Action cbCancel = null)
    {
        if (_me == null) return;
        _me._ShowAsk(title, message, cbOk, cbCancel);
    }

    public static void ShowAlarm(string title, string message, System.Action callback = null)
    {
        if (_me == null) return;
        _me._ShowAlarm(title, message, callback);
    }

    public static void ShowShortage(MoneyType type, System.Action cbOk = null, System.Action cbCancel = null)
    {
        if (_me == null) return;
        _me._ShowShortage(type, cbOk, cbCancel);
    }

    /// <summary>
    /// Unlike the other static helpers, this has no check for a missing instance.
    /// </summary>
    public static void Add(PopupBase ui, bool isShowImmediately)
    {
        _me._Add(ui, isShowImmediately);
        ui.rt.localRotation = Quaternion.identity;
    }

    public static int Count {
        get {
            if (_me == null) return 0;
            // Subtracts the cover object. For example, a cover plus two popups gives 3 children
            // and a Count of 2.
            return _me.transform.childCount - 1;

        }
    }

    public static bool OnEscape()
    {
        if (_me == null) return false;
        return _me._OnEscape();
    }

    public static void SetCover(bool val)
    {
        if (_me == null)
            return;
        if (val) {
            _me._SetCover();
        } else {
            _me.cover.enabled = false;
        }
    }
    #endregion

    void Awake()
    {
        // Awake runs before OnEnable sets the singleton, so Count is 0 here and the cover starts
        // disabled.
        _SetCover();
    }

    void OnEnable()
    {
        _me = this;
    }

    void OnDisable()
    {
        _me = null;
    }

    void OnTransformChildrenChanged()
    {
        _SetCover();
        if (Count == 0 && PopupLayer.Count == 0) {
            Menu.SetCheckNew();
			Menu.SetCheckNoti();
        }
    }

    void _SetCover()
    {
        cover.enabled = (Count > 0);
        if (cover.enabled) {
            // With a cover and two popups, Count is 2, so the cover goes to index 1. One popup is
            // beneath it and the top popup sits above it.
            cover.transform.SetSiblingIndex(Count - 1);
        }
    }

    void _ShowAsk(string title, string message, System.Action cbOk, System.Action cbCancel)
    {
        var popup = Instantiate(prefPopup);
        popup.cbOk = cbOk;
        popup.cbCancel = cbCancel;
        popup.Init(title, message);

        _Add(popup);
    }

    void _ShowAlarm(string title, string message, System.Action callback)
    {
        var popup = Instantiate(prefAlarm);
        popup.callback = callback;
        popup.Init(title, message);

        _Add(popup);
    }

    void _ShowShortage(MoneyType type, System.Action cbOk, System.Action cbCancel)
    {
        var popup = Instantiate(prefShortage);
        popup.cbOk = cbOk;
        popup.cbCancel = cbCancel;
        popup.Init(type);

        _Add(popup);
    }

    void _Add(PopupBase ui, bool isShowImmediately = false)
    {
        ui.SetParent(transform);

        // Setting timeScale to 0 makes SystemPopup.Show take its no-animation branch, and the
        // saved scale is restored straight after.
        if (isShowImmediately) {
            float timeScale = Time.timeScale;
            Time.timeScale = 0;
            ui.Show();
            Time.timeScale = timeScale;
        }
        else {
            // Otherwise the popup waits until it reports itself ready before it is shown.
            CoroutineRunner.Start(this, ui.ShowIfInited());
        }

        Menu.OffOptMenu();
        ui.request = new CustomYield();
    }

    bool _OnEscape()
    {
        if (Count == 0) return false;
        // Index Count is the last child, the top popup. With 3 children, Count is 2 and
        // GetChild(2) is the last one.
        var current =transform.GetChild(Count).gameObject.GetComponent<PopupBase>();
        if (current == null) return false;
        return current.OnEscape();
    }
}
