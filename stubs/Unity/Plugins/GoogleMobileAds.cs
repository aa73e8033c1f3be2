// Stand-in for the Google Mobile Ads Unity plug-in (GoogleMobileAds.Api): the members that src/ uses
// and does not hold itself. No ad network is reached: a banner "loads" at once, then shows.
using System;
using System.Collections.Generic;

namespace GoogleMobileAds.Api
{
    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize();
    }

    public class AdRequest
    {
        public List<string> Keywords { get; private set; } = new List<string>();

        public class Builder
        {
            readonly AdRequest request = new AdRequest();
            public Builder AddKeyword(string keyword) { request.Keywords.Add(keyword); return this; }
            public AdRequest Build() => request;
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public class CustomNativeEventArgs : EventArgs { }

    public class Reward : EventArgs
    {
        public string Type { get; set; }
        public double Amount { get; set; }
    }

    public class BannerView
    {
        static readonly HashSet<BannerView> shown = new HashSet<BannerView>();
        bool destroyed;

        /// <summary>True while some banner is shown and not destroyed.</summary>
        public static bool Showing => shown.Count > 0;

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position) { }

        /// <summary>Raises OnAdLoaded and then shows the banner, as the plug-in's view does.</summary>
        public void LoadAd(AdRequest request)
        {
            if (destroyed) return;
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
            Show();
        }

        public void Show() { if (!destroyed) shown.Add(this); }
        public void Hide() => shown.Remove(this);
        public void Destroy() { destroyed = true; shown.Remove(this); }
    }
}
