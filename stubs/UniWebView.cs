// Stand-in for the UniWebView web view plug-in (global namespace), which no registry serves: a plain
// stand-in with only the members that the scripts in src/ call. Load reads a file or an http address;
// ClickLink and PressClose are the user's part.
using System;
using System.IO;
using System.Net.Http;
using UnityEngine;

public class UniWebViewMessage
{
    public string path;
}

public class UniWebView : MonoBehaviour
{
    public delegate void ReceivedMessageDelegate(UniWebView webView, UniWebViewMessage message);
    public delegate void LoadCompleteDelegate(UniWebView webView, bool success, string errorMessage);
    public delegate bool WebViewShouldCloseDelegate(UniWebView webView);

    public event ReceivedMessageDelegate OnReceivedMessage;
    public event LoadCompleteDelegate OnLoadComplete;
    public event WebViewShouldCloseDelegate OnWebViewShouldClose;

    public string url;
    /// <summary>The page that was loaded, or null.</summary>
    public string page { get; private set; }
    public bool shown { get; private set; }

    public void Load()
    {
        try
        {
            if (url.StartsWith("http"))
                using (var http = new HttpClient())
                    page = http.GetStringAsync(url).Result;
            else
                page = File.ReadAllText(url.StartsWith("file://") ? url.Substring("file://".Length) : url);
        }
        catch (Exception e)
        {
            page = null;
            if (OnLoadComplete != null) OnLoadComplete(this, false, (e.InnerException ?? e).Message);
            return;
        }
        if (OnLoadComplete != null) OnLoadComplete(this, true, null);
    }

    public void Show() { shown = true; }
    public void Hide() { shown = false; }

    /// <summary>Follows a uniwebview:// link of the page on show, delivered as a message.</summary>
    public void ClickLink(string href)
    {
        if (shown && page.Contains("\"" + href + "\"") && href.StartsWith("uniwebview://") && OnReceivedMessage != null)
            OnReceivedMessage(this, new UniWebViewMessage { path = href.Substring("uniwebview://".Length).Split('?')[0] });
    }

    /// <summary>The view's own close button: it closes when OnWebViewShouldClose agrees.</summary>
    public void PressClose()
    {
        if (OnWebViewShouldClose != null && !OnWebViewShouldClose(this)) return;
        Hide();
        Destroy(this);
    }
}
