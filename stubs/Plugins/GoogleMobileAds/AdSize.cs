// Stand-in for Google Mobile Ads' AdSize and AdFailedToLoadEventArgs (not the SDK itself).
using System;

namespace GoogleMobileAds.Api
{
    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize();
    }

    /// <summary>
    /// The stand-in never fails to load, so nothing raises it with a reason.
    /// </summary>
    public class AdFailedToLoadEventArgs : EventArgs
    {
    }
}
