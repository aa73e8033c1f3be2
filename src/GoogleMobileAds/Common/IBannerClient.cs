/*
 * Defines the platform client behind a banner ad. It creates the view at an anchored position or
 * at x, y coordinates, loads an ad into it from a request, shows, hides and destroys it, and
 * raises lifecycle events. The members follow one lifetime: create, load, show or hide as needed,
 * then destroy.
 */
using System;

using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// The two CreateBannerView overloads differ only in placement: an AdPosition anchor or
    /// explicit x and y.
    /// </summary>
    internal interface IBannerClient
    {
        #region BannerView callback handlers

        // Raised when an ad is loaded into the banner view.
        event EventHandler<EventArgs> OnAdLoaded;

        // Raised when an ad fails to load into the banner view.
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        // Raised when an ad opens an overlay that covers the screen.
        event EventHandler<EventArgs> OnAdOpening;

        // Raised when the ad is closed.
        event EventHandler<EventArgs> OnAdClosed;

        // Raised when the ad is about to cause the application to execute in the background,
        // for example, when the user taps on a link and is sent out of the application.
        event EventHandler<EventArgs> OnAdLeavingApplication;

        #endregion BannerView callback handlers

        // Creates a banner view.
        void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);

        // Creates a banner view.
        void CreateBannerView(string adUnitId, AdSize adSize, int x, int y);

        // Requests and loads an ad for the banner view.
        void LoadAd(AdRequest request);

        // Displays the banner on the screen
        void ShowBannerView();

        // Hides the banner from the screen
        void HideBannerView();

        // Destroys the banner view.
        void DestroyBannerView();
    }
}
