/*
 * Opens a tweet composer in the web view with the game name, a localized line and the app link.
 */
using UnityEngine;
using Utils;

public class Twitter : MonoBehaviour
{
    private const string twitterAdres = "http://twitter.com/intent/tweet";
    [SerializeField]
    private WebViewComponent webview;

    private string tweetTexts;

    public void ShareToTwitter()
    {
        LanguageLocalisation.SelectLanguageCode();
        tweetTexts = GlobalAppInfoData.OneLink;
        // The text is URL-escaped with spaces as "%20", and lang is the code that
        // SelectLanguageCode chose just above.
        webview.url = twitterAdres + "?text=" + Escape(GlobalAppInfoData.GameName + " - " + LanguageLocalisation.GetLanguageText("JTFTranslations") + " : " + tweetTexts) + "&lang=" + LanguageLocalisation.StrLanguage;

        webview.ShowPage();
    }

    private string Escape(string url)
    {
        return WWW.EscapeURL(url).Replace("+", "%20");
    }
}
