/*
 * Defines the platform client for a full-screen interstitial ad: create it for an ad unit, load it
 * from a request, check IsLoaded, show it and destroy it. Events report loading, failure, opening,
 * closing and leaving the app.
 */
using System;

using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Has no hide or position members; once the ad is shown, its end is reported through
    /// OnAdClosed.
    /// </summary>
    internal interface IInterstitialClient
    {
        #region InterstitialAd callback handlers

        // Raised when an ad is loaded.
        event EventHandler<EventArgs> OnAdLoaded;

        // Raised when an ad fails to load.
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        // Raised when the ad is displayed full screen.
        event EventHandler<EventArgs> OnAdOpening;

        // Raised when the ad is closed.
        event EventHandler<EventArgs> OnAdClosed;

        // Raised when the ad click caused the user to leave the application.
        event EventHandler<EventArgs> OnAdLeavingApplication;

        #endregion InterstitialAd callback handlers

        // Creates an interstitial ad.
        void CreateInterstitialAd(string adUnitId);

        // Requests and loads an interstitial ad.
        void LoadAd(AdRequest request);

        // Returns whether an ad has loaded and is ready to be displayed.
        bool IsLoaded();

        // Shows the loaded interstitial ad.
        void ShowInterstitial();

        // Destroys the interstitial ad.
        void DestroyInterstitial();
    }
}
