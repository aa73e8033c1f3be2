/*
 * Keeps one bottom banner advert that lasts across scenes and tracks its state in static flags
 * that other code reads. The static ShowBanner and HideBanner reach the banner through the
 * instance set in Start, so they do nothing before Start has run. RequestBanner builds and loads a
 * banner only when MyUtils.ConnectionOK is true, and the ad event handlers then update AdLoaded,
 * isAdLoading and AdVisible. HideBanner destroys the banner instead of hiding it, so showing it
 * again after a hide means a new load.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class ADM : MonoBehaviour {

    public BannerView bannerView;
    /// <summary>
    /// Set in Start and null until then; while it is null the static show and hide calls have no
    /// effect.
    /// </summary>
    public static ADM T = null;

    public static bool AdLoaded = false;
    public static bool isAdLoading = false;
    public static bool isStartLoading = false;
    public static bool AdVisible = false;
    void Start()
    {
        T = this;
        // Keeps the banner's owner alive through scene loads, so the banner and its subscribed
        // handlers outlive the scene that made them.
        DontDestroyOnLoad(this.gameObject);
    }


    public void RequestBanner()
    {
        string adUnitId = "YOUR_AD_UNIT_ID";

        // With no connection nothing is built and no flag changes, so a later ShowBanner call
        // simply tries again.
        if (MyUtils.ConnectionOK)
        {
            if (bannerView == null)
            {
                // Both flags go up before the load. isAdLoading drops on load, failure, open or
                // close, but isStartLoading drops only when the ad is opened.
                isAdLoading = true;
                isStartLoading = true;
                this.bannerView = new BannerView(adUnitId, AdSize.SmartBanner, AdPosition.Bottom);
                // Called when an ad request has successfully loaded.
                this.bannerView.OnAdLoaded += HandleAdLoaded;
                // Called when an ad request failed to load.
                this.bannerView.OnAdFailedToLoad += HandleAdFailedToLoad;
                // Called when an ad is clicked.
                this.bannerView.OnAdOpening += HandleAdOpened;
                // Called when the user returned from the app after an ad click.
                this.bannerView.OnAdClosed += HandleAdClosed;
                // Called when the ad click caused the user to leave the application.
                this.bannerView.OnAdLeavingApplication += HandleAdLeftApplication;
                this.bannerView.LoadAd(this.createAdRequest());
            }
            else
            {
                // HideBanner destroys the current banner and clears the field through the static
                // instance, so the repeated call goes down the creation branch and builds a new
                // one.
                HideBanner();
                RequestBanner();
            }
        }
    }


    private AdRequest createAdRequest()
    {

        return new AdRequest.Builder().AddKeyword("game").Build();

    }

    public static void ShowBanner()
    {
        if (ADM.T != null)
        {

            if (ADM.T.bannerView != null)
            {
                    // A banner that exists but has not reported a load, because it is still
                    // loading or has failed, is destroyed and requested again through
                    // RequestBanner's else branch.
                    if (AdLoaded)
                    {
                        T.bannerView.Show();
                    }
                    else
                    {
                       T.RequestBanner();
                    }

            }
            else
            {
                T.RequestBanner();
            }

        }


    }

    public void HandleAdLoaded(object sender, System.EventArgs args)
    {
        AdLoaded = true;
        isAdLoading = false;
    }

    /// <summary>
    /// A failed load leaves bannerView in place. The false AdLoaded is what makes the next
    /// ShowBanner tear it down and request again.
    /// </summary>
    public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        AdLoaded = false;
        isAdLoading = false;
    }
    public static void HideBanner()
    {

        if (ADM.T != null)
        {

            if (ADM.T.bannerView != null)
            {
                // The flags are cleared together with the banner, so a later ShowBanner finds a
                // null banner and goes to the request path.
                AdVisible = false;
                AdLoaded = false;
                ADM.T.bannerView.Destroy();
                ADM.T.bannerView = null;
            }
        }
    }

    public void HandleAdOpened(object sender, System.EventArgs args)
    {
        // Opening is the only event that sets AdVisible and clears isStartLoading.
        isStartLoading = false;
        AdVisible = true;
        isAdLoading = false;
    }

    // Not used
    void HandleAdClosing(object sender, System.EventArgs args)
    {

    }
    public void HandleAdClosed(object sender, System.EventArgs args)
    {
        isAdLoading = false;
    }

    public void HandleAdLeftApplication(object sender, System.EventArgs args)
    {
        MonoBehaviour.print("HandleAdLeftApplication event received");
    }

    #region Interstitial callback handlers

    public void HandleInterstitialLoaded(object sender, System.EventArgs args)
    {
    }

    public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
    }

    public void HandleInterstitialOpened(object sender, System.EventArgs args)
    {
    }

    void HandleInterstitialClosing(object sender, System.EventArgs args)
    {
    }

    public void HandleInterstitialClosed(object sender, System.EventArgs args)
    {
    }

    public void HandleInterstitialLeftApplication(object sender, System.EventArgs args)
    {
    }
    #endregion

    #region RewardBasedVideo callback handlers

    public void HandleRewardBasedVideoLoaded(object sender, System.EventArgs args)
    {
    }

    public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
    }
    public void HandleRewardBasedVideoOpened(object sender, System.EventArgs args)
    {
    }

    public void HandleRewardBasedVideoStarted(object sender, System.EventArgs args)
    {
    }
    public void HandleRewardBasedVideoClosed(object sender, System.EventArgs args)
    {    
    }
    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        // Reads the reward's type and amount only to print them in the log.
        string type = args.Type;
        double amount = args.Amount;
        MonoBehaviour.print(
                            "HandleRewardBasedVideoRewarded event received for "
                            + amount.ToString() + " " + type);
    }

    public void HandleRewardBasedVideoLeftApplication(object sender, System.EventArgs args)
    {
    }
    #endregion
}
