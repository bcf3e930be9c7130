/*
 * Opens a store listing through a URI scheme: an Amazon Appstore link when IsAmazon is set,
 * otherwise an Android market link.
 */
using UnityEngine;

public class RateMe : MonoBehaviour
{

    public void GoToStore()
    {
        if (GlobalAppInfoData.IsAmazon)
        {
            Application.OpenURL("amzn://apps/android?asin=" + GlobalAppInfoData.AmazonAppID);
        }
        else
        {
            Application.OpenURL("market://details?id=" + GlobalAppInfoData.BundleIdentifier);
        }
    }
}
