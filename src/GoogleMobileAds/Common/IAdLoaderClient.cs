using System;

using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    // The ad loader interface.
    public interface IAdLoaderClient
    {
        // Raised when an ad fails to load into the ad loader.
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        // Raised when Custom Native Template Ad is loaded into the ad loader.
        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        /// <summary>
        /// Results arrive through OnCustomNativeTemplateAdLoaded or OnAdFailedToLoad, not as a
        /// return value.
        /// </summary>
        void LoadAd(AdRequest request);
    }
}
