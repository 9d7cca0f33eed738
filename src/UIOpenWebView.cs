/*
 * On click, loads Url in a UniWebView on this object, creating the view and hooking its events the
 * first time. The page is shown only after a successful load. A "close" message from the page
 * hides and destroys the view and clears the stored reference. A close request clears the
 * reference only.
 */
using UnityEngine;

public class UIOpenWebView : MonoBehaviour
{
    public string Url;
    private UniWebView webView;

    void OnClick()
    {
        webView = GetComponent<UniWebView>();
        // Handlers are attached only when the component is created, so a component that already
        // exists keeps the subscriptions it has.
        if (webView == null)
        {
            webView = gameObject.AddComponent<UniWebView>();
            webView.OnReceivedMessage += OnReceivedMessage;
            webView.OnLoadComplete += OnLoadComplete;
            webView.OnWebViewShouldClose += OnWebViewShouldClose;
        }

        webView.url = Url;
        webView.Load();
    }


    private void OnReceivedMessage(UniWebView webView, UniWebViewMessage message)
    {
        if (string.Equals(message.path, "close"))
        {
            webView.Hide();
            Destroy(webView);

            // The field is set on click, so the handlers are removed from the same component that
            // was destroyed.
            this.webView.OnReceivedMessage -= OnReceivedMessage;
            this.webView.OnLoadComplete -= OnLoadComplete;
            this.webView.OnWebViewShouldClose -= OnWebViewShouldClose;
            this.webView = null;
        }
    }

    private void OnLoadComplete(UniWebView webView, bool success, string errorMessage)
    {
        if (success)
        {
            webView.Show();
        }
        else
        {
            MyDebug.Add("Something wrong in webview loading: " + errorMessage);
        }
    }

    private bool OnWebViewShouldClose(UniWebView webView)
    {
        // Returns true only for the view this component opened, so other views stay open.
        if (webView == this.webView)
        {
            this.webView = null;
            return true;
        }
        return false;
    }

}
