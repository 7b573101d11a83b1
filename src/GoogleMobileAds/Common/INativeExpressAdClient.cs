using System;

using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    // Defines a NativeExpress ad.
    public interface INativeExpressAdClient
    {
        // Raised when an ad is loaded into the NativeExpress ad view.
        event EventHandler<EventArgs> OnAdLoaded;

        // Raised when an ad fails to load into the NativeExpress ad view.
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        // Raised when an ad opened full screen content.
        event EventHandler<EventArgs> OnAdOpening;

        // Raised when the ad closed full screen content.
        event EventHandler<EventArgs> OnAdClosed;

        // Raised when the ad click caused the user to leave the application.
        event EventHandler<EventArgs> OnAdLeavingApplication;

        // Creates a NativeExpress ad view.
        void CreateNativeExpressAdView(
            string adUnitId, AdSize adSize, AdPosition position);

        // Creates a NativeExpress ad view.
        void CreateNativeExpressAdView(
            string adUnitId, AdSize adSize, int x, int y);

        // Requests a new NativeExpress ad.
        void LoadAd(AdRequest request);

        // Shows the NativeExpress ad view.
        void ShowNativeExpressAdView();

        // Hides the NativeExpress ad view.
        void HideNativeExpressAdView();

        // Destroys the NativeExpress ad view.
        void DestroyNativeExpressAdView();
    }
}
