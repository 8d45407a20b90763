namespace GoogleMobileAds.Common {
  using GoogleMobileAds.Api;

  // Defines low level callback events for HTTP interstitial ad.
  internal interface IGoogleMobileAdsInterstitialClient {
    // Creates an interstitial view with given ad unit ID.
    void CreateInterstitialAd(string adUnitId);

    // Loads an ad.
    void LoadAd(AdRequest request);

    // Whether an ad is available to be shown.
    bool IsLoaded();

    // Show the interstitial ad.
    void ShowInterstitial();

    // Destroys the interstitial ad.
    void DestroyInterstitial();
  }
}
