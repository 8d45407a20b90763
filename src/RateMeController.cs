/*
 * Shows the rate window until the player declines or opens the store page, and remembers that
 * choice in PlayerPrefs under rateCancelled.
 */
using UnityEngine;

public class RateMeController : MonoBehaviour {
    public static RateMeController Instance { get; private set; }

    public static bool RateCancelled {
        get {
            return PlayerPrefs.GetInt(RATE_CANCELLED, 0) == 1;
        }
    }

    private const string RATE_CANCELLED = "rateCancelled";

    public string iosAppID = "0";

    public string googleAppID = string.Empty;

    void Awake() {
        Instance = this;
    }
    void Start() {
        if(string.IsNullOrEmpty(googleAppID)) {
            // Falls back to the app's bundle identifier when no store id is set.
            googleAppID = BundleUtilities.BundleIdentifier;
        }    
    }

    public void Decline() {
        PlayerPrefs.SetInt(RATE_CANCELLED, 1);
    }

    public void OpenURL() {
        // Opening the store also counts as declining, so the window is not offered again.
        Decline();
        string url = "market://details?id=" + googleAppID;
        Application.OpenURL(url);
    }

    public void TryToShowRate() {
        if(RateCancelled) {
            return;
        }
        ObreDor.Windows.Show(ObreDor.WindowType.RateUs);
    }
}
