/*
 * Base for popups loaded from Resources by name. _Show instantiates the prefab, optionally runs
 * its preview, and adds it to the PopupLayer. Show fades the canvas in and Destroy fades it out,
 * with both fade durations divided by Time.timeScale.
 */
using Galrarel;
using UnityEngine;

[Version("v4")]
public abstract class Popup<T> : PopupBase where T : PopupBase {



    protected static T _Show(string name, bool onPreview = false) {
        T prefab = Resources.Load<T>(name);
        T popup = (T)Instantiate<T>(prefab);
        prefab = null;

        if (onPreview) {
            popup.OnPreview();
        }

        PopupLayer.Add(popup);

        return popup;
    }

    public override void Show() {
        SetActive(true);
        if (canvas == null) {
            return;
        }

        float timeScale = Time.timeScale;
        // A zero timeScale skips the tween and sets full alpha and scale directly, which also
        // avoids dividing by zero. Otherwise the 0.4 duration is divided by timeScale, e.g. 0.8 at
        // a timeScale of 0.5.
        if (timeScale == 0) {
            canvas.alpha = 1f;
            transform.localScale = Vector3.one;
        } else {
            canvas.alpha = 0f;
            LeanTween.alphaCanvas(canvas, 1f, 0.4f / timeScale);
        }
    }

    /// <summary>
    /// Destruction waits for a 0.2 fade-out unless time is stopped or there is no canvas.
    /// </summary>
    public override void Destroy(Object obj) {
        float timeScale = Time.timeScale;
        if (timeScale == 0 || canvas == null) {
            base.Destroy(obj);
        } else {
            // base.Destroy runs only in the fade's completion callback, so the object stays alive
            // while it fades.
            LeanTween.alphaCanvas(canvas, 0f, 0.2f / timeScale).setOnComplete(() => {
                base.Destroy(obj);
            });
        }
    }
}
