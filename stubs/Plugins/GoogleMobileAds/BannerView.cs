// Stand-in for Google Mobile Ads' BannerView (not the SDK itself): no network and nothing drawn;
// LoadAd always succeeds, and the banner keeps whether it is shown or destroyed.
using System;
using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
    public class BannerView : IBannerClient
    {
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            CreateBannerView(adUnitId, adSize, position);
        }

        public string AdUnitId { get; private set; }
        public bool IsShown { get; private set; }
        public bool IsDestroyed { get; private set; }

        public void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            AdUnitId = adUnitId;
        }

        /// <summary>
        /// LoadAd raises OnAdLoaded at once, inside the call, and never OnAdFailedToLoad; the
        /// Google Mobile Ads SDK loads over the network, raises these events later, and can fail.
        /// </summary>
        public void LoadAd(AdRequest request)
        {
            if (!IsDestroyed && OnAdLoaded != null)
            {
                OnAdLoaded(this, EventArgs.Empty);
            }
        }

        public void Show()
        {
            ShowBannerView();
        }

        public void Destroy()
        {
            DestroyBannerView();
        }

        public void ShowBannerView()
        {
            IsShown = !IsDestroyed;
        }

        public void HideBannerView()
        {
            IsShown = false;
        }

        public void DestroyBannerView()
        {
            IsShown = false;
            IsDestroyed = true;
        }
    }
}
