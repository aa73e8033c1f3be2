/*
 * Defines the platform client for a native express ad view with the same shape as the banner
 * client. It creates the view at an anchor or at x, y, loads from a request, and shows, hides and
 * destroys the view, with the same five lifecycle events.
 */
using System;

using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Each member pairs with one in IBannerClient, so a caller can drive both view types through
    /// the same sequence of steps.
    /// </summary>
    internal interface INativeExpressAdClient
    {
        #region NativeExpressAdView callback handlers

        // Raised when an ad is loaded into the native express ad view.
        event EventHandler<EventArgs> OnAdLoaded;

        // Raised when an ad fails to load into the native express ad view.
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        // Raised when an ad opens an overlay that covers the screen.
        event EventHandler<EventArgs> OnAdOpening;

        // Raised when the ad is closed.
        event EventHandler<EventArgs> OnAdClosed;

        // Raised when the ad is about to cause the application to execute in the background,
        // for example, when the user taps on a link and is sent out of the application.
        event EventHandler<EventArgs> OnAdLeavingApplication;

        #endregion NativeExpressAdView callback handlers

        // Creates a native express ad view.
        void CreateNativeExpressAdView(string adUnitId, AdSize adSize,
                                       AdPosition position);

        // Creates a native express ad view.
        void CreateNativeExpressAdView(string adUnitId, AdSize adSize, int x, int y);

        // Requests and loads an ad for the native express ad view.
        void LoadAd(AdRequest request);

        // Shows the native express ad view on the screen.
        void ShowNativeExpressAdView();

        // Hides the native express ad view from the screen.
        void HideNativeExpressAdView();

        // Destroys the native express ad view.
        void DestroyNativeExpressAdView();
    }
}
