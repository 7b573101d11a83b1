using System;

using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    // Defines an interstitial ad that appears when an ad request succeeds.
    public interface IInterstitialClient
    {
        // Raised when an ad is loaded.
        event EventHandler<EventArgs> OnAdLoaded;

        // Raised when an ad fails to load into the interstitial view.
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        // Raised when an ad opened full screen content.
        event EventHandler<EventArgs> OnAdOpening;

        // Raised when the ad closed full screen content.
        event EventHandler<EventArgs> OnAdClosed;

        // Raised when the ad click caused the user to leave the application.
        event EventHandler<EventArgs> OnAdLeavingApplication;

        // Creates an interstitial ad.
        void CreateInterstitialAd(string adUnitId);

        // Requests a new interstitial ad.
        void LoadAd(AdRequest request);

        // Shows the interstitial ad.
        void ShowInterstitial();

        // Destroys the interstitial ad.
        void DestroyInterstitial();

        // Returns if the interstitial ad is loaded.
        bool IsLoaded();
    }
}
