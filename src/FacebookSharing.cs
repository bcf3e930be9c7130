/*
 * Shares the app's link to Facebook with the game name, a localized description and an image, then
 * logs the outcome. The link and image address are read once in Awake.
 */
using UnityEngine;
using System;
using Facebook.Unity;

public class FacebookSharing : MonoBehaviour
{
    private string toShare;
    private string image;

    private void Awake()
    {
        toShare = GlobalAppInfoData.OneLink;
        image = GlobalAppInfoData.FacebookImage;
    }

    public void ShareToFacebook()
    {
        // Sets the language index that GetLanguageText uses to pick the description.
        LanguageLocalisation.SelectLanguageCode();
        FB.ShareLink(
            new Uri(toShare),
            GlobalAppInfoData.GameName,
            LanguageLocalisation.GetLanguageText("JTFTranslations"),
            new Uri(image),
            ShareCallback);
    }

    private void ShareCallback(IShareResult result)
    {
        // A cancelled share is logged the same way as an error. A result with a post id logs that
        // id.
        if (result.Cancelled || !String.IsNullOrEmpty(result.Error))
        {
            Debug.Log("ShareLink Error: " + result.Error);
        }
        else if (!String.IsNullOrEmpty(result.PostId))
        {
            Debug.Log(result.PostId);
        }
        else
        {
            Debug.Log("ShareLink success!");
        }
    }
}
