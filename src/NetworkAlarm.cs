/*
 * Holds a single alarm panel that static calls show or hide; Show also stores the title and retry
 * callbacks. Awake registers the instance and hides it, and before that Show and Hide do nothing.
 * Each button invokes whichever callback the last Show stored.
 */
using System;
using UnityEngine;

public class NetworkAlarm : MonoBehaviour {
    static NetworkAlarm _this;

    public static void Show(Action onTitle, Action onRetry) {
        if (_this == null) {
            return;
        }

        _this.onTitle = onTitle;
        _this.onRetry = onRetry;

        _this.gameObject.SetActive(true);
    }

    public static void Hide() {
        if (_this == null) {
            return;
        }

        _this.gameObject.SetActive(false);
    }

    Action onTitle;
    Action onRetry;

    void Awake() {
        _this = this;
        Hide();
    }

    public void OnTitle() {
        if (onTitle != null) {
            onTitle();
        }
    }

    public void OnRetry() {
        if (onRetry != null) {
            onRetry();
        }
    }
}
