namespace GoogleMobileAds.Common {
  using GoogleMobileAds.Api;

  // Defines mediation specific low level events
  internal interface IGoogleMobileAdsBannerClient {
    // Creates a banner view.
    void CreateBannerView(string adUnitId, AdSize adSize,
                          AdPosition position);

    // Loads an ad.
    void LoadAd(AdRequest request);

    // Show the AdView.
    void ShowBannerView();

    // Hide the AdView.
    void HideBannerView();

    // Destroys the AdView.
    void DestroyBannerView();
  }
}
