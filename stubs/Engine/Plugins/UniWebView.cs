// Stands in for the UniWebView plug-in: no page is shown. Each page it is asked to open is recorded in
// UniWebView.OpenedUrls; OnPageFinished is raised on the next frame, and a test can press the page's close.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UniWebViewNativeResultPayload
{
    public string resultCode = "0";
    public string data = "";
}

public class UniWebView : MonoBehaviour
{
    public delegate void PageFinishedDelegate(UniWebView webView, int statusCode, string url);
    public delegate bool ShouldCloseDelegate(UniWebView webView);

    /// <summary>Every url any web view was asked to load, in order.</summary>
    public static readonly List<string> OpenedUrls = new List<string>();

    public event PageFinishedDelegate OnPageFinished;
    public event ShouldCloseDelegate OnShouldClose;

    public Rect Frame { get; set; }
    public string url { get; private set; }
    public bool isShowing { get; private set; }
    public readonly List<string> evaluatedScripts = new List<string>();

    bool loading;

    public void Load(string url, bool skipEncoding = false, string readAccessURL = null)
    {
        this.url = url;
        OpenedUrls.Add(url);
        loading = true;
    }

    public bool Show(bool fade = false, int edge = 0, float duration = 0.4f, Action completionHandler = null)
    {
        isShowing = true;
        if (completionHandler != null) completionHandler();
        return true;
    }

    public bool Hide(bool fade = false, int edge = 0, float duration = 0.4f, Action completionHandler = null)
    {
        isShowing = false;
        if (completionHandler != null) completionHandler();
        return true;
    }

    public void EvaluateJavaScript(string jsString, Action<UniWebViewNativeResultPayload> completionHandler = null)
    {
        evaluatedScripts.Add(jsString);
        if (completionHandler != null) completionHandler(new UniWebViewNativeResultPayload());
    }

    /// <summary>What the page's own close does: asks OnShouldClose and destroys the view if it agrees.</summary>
    public void PressClose()
    {
        if (OnShouldClose == null || OnShouldClose(this)) Destroy(this);
    }

    void Update()
    {
        if (!loading) return;
        loading = false;
        if (OnPageFinished != null) OnPageFinished(this, 200, url);
    }
}
