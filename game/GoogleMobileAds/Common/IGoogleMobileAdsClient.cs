using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    // This is an internal interface to the Google Mobile Ads internal listener.
    internal interface IAdListener
    {
        // This is called when an ad is loaded in the background.
        void FireAdLoaded();

        // This is called when an ad request failed. FireAdFailedToLoad uses a string
        // for the error type.
        void FireAdFailedToLoad(string message);

        // This is called when an Ad is clicked.
        void FireAdOpened();

        // This is called when an Ad is closing with an intent to leave the application e.g.
        // when the user exits an app after clicking on an ad.
        void FireAdClosing();

        // This is called when an Ad is closed, and control is returned to the application.
        void FireAdClosed();

        // This is called when the user willl leave the application as a result of pressing
        // an ad e.g. the App Store.
        void FireAdLeftApplication();

    }
    // This is an internal interface for the Google mobile ads client.
    internal interface IGoogleMobileAdsBannerClient
    {

        // Create a new BannerView given an AdUnitId and ad size.
        void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);

        // Load a new AdRequest into the BannerView.
        void LoadAd(AdRequest request);

        // Show the BannerView.
        void ShowBannerView();

        // Hide the BannerView.
        void HideBannerView();

        // Destroy the BannerView.
        void DestroyBannerView();
    }

    // This is an internal interface for the Google Mobile Ad Interstitial ads client.
    internal interface IGoogleMobileAdsInterstitialClient
    {
        // Create an interstitial ad given an AdUnitId.
        void CreateInterstitialAd(string adUnitId);

        // Load an Ad into an Interstitial.
        void LoadAd(AdRequest request);

        // Whether the InterstitialAd has been loaded.
        bool IsLoaded();

        // Show the InterstitialAd.
        void ShowInterstitial();

        // Destroy the InterstitialAd.
        void DestroyInterstitial();

    }
}
