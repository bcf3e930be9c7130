/*
 * Declares the banner ad client contract used by the ads plugin. A banner is created first with
 * its ad unit ID, size and position. It is then loaded with an AdRequest and shown once loaded,
 * can be hidden or destroyed, and reports its lifecycle through the events.
 */
using System;

using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Has no access modifier, so it is internal to its assembly. Handlers get EventArgs for most
    /// callbacks, and AdFailedToLoadEventArgs only when loading fails.
    /// </summary>
    interface IBannerClient
    {
        #region Google Mobile Ads Banner callback events.

        /// <summary>
        /// Called when an ad request has successfully loaded.
        /// </summary>
        event EventHandler<EventArgs> OnAdLoaded;

        /// <summary>
        /// Called when an ad request failed to load.
        /// </summary>
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        /// <summary>
        /// Called when an ad is clicked.
        /// </summary>
        event EventHandler<EventArgs> OnAdOpening;

        /// <summary>
        /// Called when the user is about to return to the application after a click.
        /// </summary>
        event EventHandler<EventArgs> OnAdClosed;

        /// <summary>
        /// Called when an ad click makes the user leave the application.
        /// </summary>
        event EventHandler<EventArgs> OnAdLeavingApplication;

        #endregion

        #region Banner view methods.

        /// <summary>
        /// Instantiates a banner view initialized with the specified size and ad unit ID, and places
        /// it at the specified position on the screen.
        /// </summary>
        void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);

        /// <summary>
        /// Loads the banner view with an AdRequest.
        /// </summary>
        void LoadAd(AdRequest request);

        /// <summary>
        /// Shows the banner ad. Call this after the ad has finished loading.
        /// </summary>
        void ShowBannerView();

        /// <summary>
        /// Hides the banner ad on the screen. Ad requests will keep loading.
        /// </summary>
        void HideBannerView();

        /// <summary>
        /// Destroys the current banner ad.
        /// </summary>
        void DestroyBannerView();

        #endregion
    }
}
