// Stand-in for the WebViewObject browser-view plugin (not the plugin itself): no page is shown;
// it keeps the URL loaded, the margins and the visibility.
using System;
using UnityEngine;

public class WebViewObject : MonoBehaviour
{
    private bool visible;

    public string Url { get; private set; }
    public (int left, int top, int right, int bottom) Margins { get; private set; }

    /// <summary>
    /// The callback would receive messages from the page; the stand-in has no page to send any.
    /// </summary>
    public void Init(Action<string> callback, bool transparent)
    {
    }

    public void LoadURL(string url)
    {
        Url = url;
    }

    public void SetMargins(int left, int top, int right, int bottom)
    {
        Margins = (left, top, right, bottom);
    }

    public void SetVisibility(bool v)
    {
        visible = v;
    }

    public bool GetVisibility()
    {
        return visible;
    }
}
