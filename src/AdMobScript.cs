/*
 * Wraps the Google Mobile Ads banner and interstitial APIs: up to two banners, top and bottom, and
 * a fixed table of 42 interstitial slots addressed by 1-based numbers. Callers such as
 * RefreshAdsData load an ad into a slot with InterstitialCreator, show it later with
 * ShowInterstitial, and rebuild the banners with BannerLoop. Showing an ad records its slot in
 * currentInterstitial. The close callback uses that slot to destroy the ad and empty it, so the
 * next InterstitialCreator call for that slot loads a fresh ad. The PlayerPrefs key Ads-Removed
 * gates every create and show, and Time.timeScale is held at 0 while an interstitial is open.
 */
using System;
using GoogleMobileAds.Api;
using UnityEngine;
using Utils;

public class AdMobScript : IDisposable, IDependency{
    private BannerView bannerViewTop;
    private BannerView bannerViewBottom;
    /// <summary>
    /// Slot number n lives at index n - 1, so valid slot numbers run from 1 to 42. A null entry
    /// means the slot has no live ad.
    /// </summary>
    private InterstitialAd[] interstitialList = new InterstitialAd[42];
    /// <summary>
    /// The 0-based index of the interstitial shown last. HandleInterstitialClosed reads it to know
    /// which slot to tear down.
    /// </summary>
    int currentInterstitial;

    public delegate void OnInterstitialClosed();
    /// <summary>
    /// Raised after an interstitial has closed and its slot has been cleared.
    /// </summary>
    public event OnInterstitialClosed onInterstitialClosed;

    /// <summary>
    /// Returns the array itself, so callers see slots change as ads are created and destroyed.
    /// </summary>
    public InterstitialAd[] getInterstitialList
    {
        get
        {
            return interstitialList;
        }

    }

    /// <summary>
    /// Both existing banners are destroyed first, so each call fully reloads them. An empty unit ID
    /// leaves that banner absent, so passing two empty strings only removes the banners; Dispose
    /// relies on this. Nothing new is created while Ads-Removed is nonzero.
    /// </summary>
    public void BannerLoop(string topBannerUnitID, string bottomBannerUnitID)
    {
        if(bannerViewTop != null)
        {
            bannerViewTop.Destroy();
            bannerViewTop = null;
        }
        if (bannerViewBottom != null)
        {
            bannerViewBottom.Destroy();
            bannerViewBottom = null;
        }

        if (PlayerPrefs.GetInt("Ads-Removed") == 0)
        {
            if(topBannerUnitID != string.Empty)
            {
                if(bannerViewTop == null)
                {
                    RequestBannerTop(topBannerUnitID);
                }
                bannerViewTop.Show();
            }
            if(bottomBannerUnitID != string.Empty)
            {
                if (bannerViewBottom == null)
                {
                    RequestBannerBottom(bottomBannerUnitID);
                }
                bannerViewBottom.Show();
            }
        }
    }

    private void RequestBannerTop(string adUnitId)
    {
        // The top and bottom banners share one set of handlers.
        bannerViewTop = new BannerView(adUnitId, AdSize.SmartBanner, AdPosition.Top);
        this.bannerViewTop.OnAdLoaded += this.HandleAdLoaded;
        this.bannerViewTop.OnAdFailedToLoad += this.HandleAdFailedToLoad;
        this.bannerViewTop.OnAdLoaded += this.HandleAdOpened;
        this.bannerViewTop.OnAdClosed += this.HandleAdClosed;
        this.bannerViewTop.OnAdLeavingApplication += this.HandleAdLeftApplication;

        this.bannerViewTop.LoadAd(this.createAdRequest());
    }

    private void RequestBannerBottom(string adUnitId)
    {
        bannerViewBottom = new BannerView(adUnitId, AdSize.SmartBanner, AdPosition.Bottom);
        this.bannerViewBottom.OnAdLoaded += this.HandleAdLoaded;
        this.bannerViewBottom.OnAdFailedToLoad += this.HandleAdFailedToLoad;
        this.bannerViewBottom.OnAdLoaded += this.HandleAdOpened;
        this.bannerViewBottom.OnAdClosed += this.HandleAdClosed;
        this.bannerViewBottom.OnAdLeavingApplication += this.HandleAdLeftApplication;

        this.bannerViewBottom.LoadAd(this.createAdRequest());
    }

    /// <summary>
    /// Turns the 1-based slot number into an index and loads an ad only into an empty slot.
    /// Repeated calls with the same number, such as one on each refresh, therefore keep the
    /// existing ad instead of replacing it. Example: value 33 uses index 32.
    /// </summary>
    public void InterstitialCreator(int value, string adUnitId)
    {
        value--;
        if(PlayerPrefs.GetInt("Ads-Removed") == 0)
        {
            if (interstitialList[value] == null)
            {
                RequestInterstitial(value, adUnitId);
            }            
        }
    }

    private void RequestInterstitial(int value, string adUnitId)
    {
        interstitialList[value] = new InterstitialAd(adUnitId);

        this.interstitialList[value].OnAdLoaded += this.HandleInterstitialLoaded;
        this.interstitialList[value].OnAdFailedToLoad += this.HandleInterstitialFailedToLoad;
        this.interstitialList[value].OnAdOpening += this.HandleInterstitialOpened;
        this.interstitialList[value].OnAdClosed += this.HandleInterstitialClosed;
        this.interstitialList[value].OnAdLeavingApplication += this.HandleInterstitialLeftApplication;

        this.interstitialList[value].LoadAd(this.createAdRequest());
    }

    /// <summary>
    /// Every banner and interstitial request is built the same way here: test devices, a keyword,
    /// child-directed tagging and a background color extra.
    /// </summary>
    private AdRequest createAdRequest()
    {
        return new AdRequest.Builder()
            .AddTestDevice("SIMULATOR")
            .AddTestDevice("0123456789ABCDEF0123456789ABCDEF")
            .AddKeyword("game")
            .SetGender(Gender.Unknown)
            .SetBirthday(new DateTime(2010, 1, 1))
            .TagForChildDirectedTreatment(true)
            .AddExtra("color_bg", "9B30FF")
            .Build();
    }

    /// <summary>
    /// Shows only an interstitial that exists and has finished loading; in any other case it does
    /// nothing, so timers can call it without checking first. The index is stored before Show
    /// because the close callback needs it.
    /// </summary>
    public void ShowInterstitial(int value)
    {
        value--;
        if (PlayerPrefs.GetInt("Ads-Removed") == 0)
        {
            if (interstitialList[value] != null && interstitialList[value].IsLoaded())
            {
                currentInterstitial = value;
                interstitialList[value].Show();
            }   
        }
        else
        {
            // Reached only when ads are removed; it logs the slot contents.
            Debug.Log("[AdMobScript] Interstital is: " + interstitialList[value]+ " ads removed is: " +PlayerPrefs.GetInt("Ads-Removed")); 
        }
    }

    #region BannerCallbacks

    public void HandleAdLoaded(object sender, EventArgs args)
    {
    }

    public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
    }

    public void HandleAdOpened(object sender, EventArgs args)
    {
    }

    private void HandleAdClosing(object sender, EventArgs args)
    {
    }

    public void HandleAdClosed(object sender, EventArgs args)
    {
    }

    public void HandleAdLeftApplication(object sender, EventArgs args)
    {
    }

    #endregion

    #region InterstitialCallbacks

    public void HandleInterstitialLoaded(object sender, EventArgs args)
    {
    }

    public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
    }

    public void HandleInterstitialOpened(object sender, EventArgs args)
    {
        // Pauses time-scaled gameplay while the full-screen ad is up; HandleInterstitialClosed
        // sets it back to 1.
        Time.timeScale = 0;
    }

    private void HandleInterstitialClosing(object sender, EventArgs args)
    {
    }

    public void HandleInterstitialClosed(object sender, EventArgs args)
    {
        Time.timeScale = 1;
        Debug.Log("[AdMobScript] Closing current interstitial");
        // Each interstitial object is used once. It is destroyed and its slot emptied so that
        // InterstitialCreator can load a new ad into the same slot.
        interstitialList[currentInterstitial].Destroy();
        interstitialList[currentInterstitial] = null;

        // Listeners run after the slot is cleared, so they can request a new ad for that slot
        // straight away.
        if (onInterstitialClosed != null)
        {
            onInterstitialClosed();
        }

        Debug.Log("[AdMobScript] Current interstitial destroyed and set to null ");
    }

    public void HandleInterstitialLeftApplication(object sender, EventArgs args)
    {
    }
    #endregion

    /// <summary>
    /// Removes both banners by calling BannerLoop with empty IDs, then destroys every interstitial
    /// still held in the table.
    /// </summary>
    public void Dispose()
    {
        Debug.Log("This dispose function exists becauze Jordan was to lazy to write decent code.");
        BannerLoop(string.Empty, string.Empty);
        foreach (InterstitialAd interstitial in interstitialList)
        {
            if (interstitial != null)
            {
                interstitial.Destroy();
            }
        }
    }
}
