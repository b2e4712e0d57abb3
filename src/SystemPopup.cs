/*
 * Base class for popups on the system layer. Show loads a prefab by name and hands it to
 * SystemLayer. The popup appears by scaling up from zero while fading in, and is destroyed only
 * after shrinking and fading out. All tween durations are divided by timeScale, and both
 * animations are skipped when time is stopped or there is no canvas group.
 */
using UnityEngine;

[Version("v4")]
public abstract class SystemPopup : PopupBase
{
    /// <summary>
    /// Passing true shows the popup at once with no animation.
    /// </summary>
    public static T Show<T>(string name, bool isShowImmedately = false) where T : PopupBase
    {
        var prefab = Resources.Load<T>(name);
        var ui = Instantiate(prefab);
        SystemLayer.Add(ui, isShowImmedately);
        return ui;
    }

    public override bool IsInited()
    {
        return true;
    }

    public override void Show()
    {
		SetActive(true);
        if (canvas == null) {
            return;
        }
        float timeScale = Time.timeScale;
        // Skips the tween when time is stopped, because dividing by zero would give an infinite
        // duration.
        if (timeScale == 0) {
            canvas.alpha = 1f;
            transform.localScale = Vector3.one;
            return;
        }
        canvas.alpha = 0f;
        // The duration is divided by timeScale. At a timeScale of 0.5, the tween gets 0.4 instead
        // of 0.2.
        LeanTween.alphaCanvas(canvas, 1f, 0.2f / timeScale);
        transform.localScale = Vector3.zero;
        LeanTween.scale(gameObject, Vector3.one, 0.2f / timeScale).setEase(LeanTweenType.easeInQuad);
    }

    public override void Destroy(Object obj)
    {
        float timeScale = Time.timeScale;
        if (timeScale == 0 || canvas == null) {
            base.Destroy(obj);
            return;
        }
        LeanTween.scale(gameObject, Vector3.zero, 0.2f / timeScale).setEase(LeanTweenType.easeInQuad);
        // The object is destroyed when the fade ends, so it stays on its layer until the animation
        // finishes.
        LeanTween.alphaCanvas(canvas, 0f, 0.2f / timeScale).setOnComplete(() =>
        {
            base.Destroy(obj);
        });
    }
}
