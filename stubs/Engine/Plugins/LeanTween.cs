// Stands in for the LeanTween plug-in (LeanTween, LTDescr, LeanTweenType): a small working tween engine.
// Tweens run on the engine's frame loop, driven by a hidden DontDestroyOnLoad object whose Update advances them
// by Time.deltaTime (so Time.timeScale applies) or by unscaled time after setIgnoreTimeScale(true).
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Only five ease types exist here, while the real LeanTweenType has many more, such as easeOutBack
/// and easeInOutSine.
/// </summary>
public enum LeanTweenType { notUsed, linear, easeInQuad, easeInQuart, easeOutQuart }

public class LTDescr
{
    internal GameObject target;
    internal bool ignoreTimeScale;
    internal Action onComplete;
    readonly float time;
    readonly Action begin;
    readonly Func<float, float> apply;
    Action<float> onUpdate;
    LeanTweenType ease = LeanTweenType.linear;
    float delay, passed;
    int legs = 1, leg;
    bool started;

    internal LTDescr(int id, GameObject target, float time, Action begin, Func<float, float> apply)
    {
        uniqueId = id;
        this.target = target;
        this.time = time;
        this.begin = begin;
        this.apply = apply;
    }

    public int uniqueId { get; private set; }

    public LTDescr setOnComplete(Action onComplete) { this.onComplete = onComplete; return this; }
    public LTDescr setOnUpdate(Action<float> onUpdate) { this.onUpdate = onUpdate; return this; }
    public LTDescr setEase(LeanTweenType easeType) { ease = easeType; return this; }
    public LTDescr setDelay(float delay) { this.delay = delay; return this; }
    public LTDescr setIgnoreTimeScale(bool useUnScaledTime) { ignoreTimeScale = useUnScaledTime; return this; }

    /// <summary>Goes there and back `loops` times; 0 or less repeats for ever.</summary>
    public LTDescr setLoopPingPong(int loops) { legs = loops > 0 ? loops * 2 : int.MaxValue; return this; }

    static float Ease(LeanTweenType type, float t)
    {
        switch (type)
        {
            case LeanTweenType.easeInQuad: return t * t;
            case LeanTweenType.easeInQuart: return t * t * t * t;
            case LeanTweenType.easeOutQuart: return 1f - (1f - t) * (1f - t) * (1f - t) * (1f - t);
            default: return t;
        }
    }

    /// <summary>Advances by dt seconds and applies the eased value; true when the tween has finished.</summary>
    internal bool Step(float dt)
    {
        if (delay > 0f)
        {
            delay -= dt;
            if (delay > 0f) return false;
            dt = -delay;
            delay = 0f;
        }
        if (!started)
        {
            started = true;
            if (begin != null) begin();
        }
        passed += dt;
        bool legDone = time <= 0f || passed >= time;
        float t = legDone ? 1f : passed / time;
        if (leg % 2 == 1) t = 1f - t;
        float value = apply(Ease(ease, t));
        if (onUpdate != null) onUpdate(value);
        if (!legDone) return false;
        passed = 0f;
        return ++leg >= legs;
    }
}

public class LeanTween : MonoBehaviour
{
    static LeanTween runner;
    static readonly List<LTDescr> tweens = new List<LTDescr>();
    static int lastId;

    /// <summary>
    /// maxSimultaneousTweens is ignored and the tween list grows without limit, whereas real
    /// LeanTween sets aside a fixed number of tween slots. Here init only makes sure the runner
    /// object exists.
    /// </summary>
    public static void init(int maxSimultaneousTweens) { Runner(); }

    static void Runner()
    {
        if (runner != null) return;
        var go = new GameObject("~LeanTween");
        DontDestroyOnLoad(go);
        runner = go.AddComponent<LeanTween>();
    }

    static LTDescr Add(GameObject target, float time, Action begin, Func<float, float> apply)
    {
        Runner();
        var d = new LTDescr(++lastId, target, time, begin, apply);
        tweens.Add(d);
        return d;
    }

    static LTDescr Float(GameObject target, float time, Func<float> get, Action<float> set, float to)
    {
        float from = 0f;
        return Add(target, time, () => from = get(), e => { set(from + (to - from) * e); return e; });
    }

    static LTDescr Vector(GameObject target, float time, Func<Vector3> get, Action<Vector3> set, Vector3 to)
    {
        Vector3 from = Vector3.zero;
        return Add(target, time, () => from = get(), e => { set(from + (to - from) * e); return e; });
    }

    public static LTDescr value(float from, float to, float time) { return value(null, from, to, time); }

    public static LTDescr value(GameObject gameObject, float from, float to, float time)
    {
        return Add(gameObject, time, null, e => from + (to - from) * e);
    }

    public static LTDescr delayedCall(float delayTime, Action callback)
    {
        return Add(null, delayTime, null, e => e).setOnComplete(callback);
    }

    public static LTDescr moveX(GameObject gameObject, float to, float time)
    {
        var tr = gameObject.transform;
        return Float(gameObject, time, () => tr.position.x, x => { var p = tr.position; p.x = x; tr.position = p; }, to);
    }

    public static LTDescr move(GameObject gameObject, Vector3 to, float time)
    {
        var tr = gameObject.transform;
        return Vector(gameObject, time, () => tr.position, v => tr.position = v, to);
    }

    public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
    {
        var tr = gameObject.transform;
        return Vector(gameObject, time, () => tr.localScale, v => tr.localScale = v, to);
    }

    public static LTDescr rotate(GameObject gameObject, Vector3 to, float time)
    {
        var tr = gameObject.transform;
        return Vector(gameObject, time, () => tr.eulerAngles, v => tr.eulerAngles = v, to);
    }

    public static LTDescr alphaCanvas(CanvasGroup canvasGroup, float to, float time)
    {
        return Float(canvasGroup.gameObject, time, () => canvasGroup.alpha, a => canvasGroup.alpha = a, to);
    }

    public static LTDescr color(RectTransform rectTrans, Color to, float time)
    {
        var graphic = rectTrans.GetComponent<Graphic>();
        Color from = to;
        return Add(rectTrans.gameObject, time, () => { if (graphic != null) from = graphic.color; }, e =>
        {
            if (graphic != null)
                graphic.color = new Color(from.r + (to.r - from.r) * e, from.g + (to.g - from.g) * e, from.b + (to.b - from.b) * e, from.a + (to.a - from.a) * e);
            return e;
        });
    }

    public static bool isTweening(GameObject gameObject)
    {
        return tweens.Exists(d => (object)d.target == gameObject);
    }

    public static void cancel(GameObject gameObject)
    {
        tweens.RemoveAll(d => (object)d.target == gameObject);
    }

    public static void cancel(int uniqueId, bool callOnComplete)
    {
        var d = tweens.Find(x => x.uniqueId == uniqueId);
        if (d == null) return;
        tweens.Remove(d);
        if (callOnComplete && d.onComplete != null) d.onComplete();
    }

    void Update()
    {
        // Tweens are stepped from a copy because an onComplete or onUpdate callback may add or
        // cancel tweens mid-loop. The Contains check skips any tween that an earlier callback in
        // this frame has already cancelled.
        foreach (var d in tweens.ToArray())
        {
            if (!tweens.Contains(d)) continue;
            if ((object)d.target != null && d.target == null)
            {
                tweens.Remove(d);
                continue;
            }
            if (d.Step(d.ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime) && tweens.Remove(d) && d.onComplete != null)
                d.onComplete();
        }
    }
}
