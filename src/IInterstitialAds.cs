/// <summary>
/// Interstitial ad source: CanShow checks availability, and Show takes a callback for the caller's
/// follow-up.
/// </summary>
public interface IInterstitialAds
    {
        bool CanShow();
        void Show(System.Action callback);
    }
