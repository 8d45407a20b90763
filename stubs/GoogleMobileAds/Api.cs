// Stand-in for Google Mobile Ads' interstitial API: an ad loads at once and closes when shown; no ads are fetched.
using System;

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		AdRequest() { }

		public class Builder
		{
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public class AdSize
	{
	}

	public class InterstitialAd
	{
		/// <summary>Host/test hook: when set, LoadAd raises AdFailedToLoad instead of AdLoaded.</summary>
		public static bool failLoads;

		bool loaded, destroyed;

		static InterstitialAd()
		{
			UnityEngine.Engine.Resetting += () => failLoads = false;
		}

		public event EventHandler<EventArgs> AdLoaded;
		public event EventHandler<EventArgs> AdFailedToLoad;
		public event EventHandler<EventArgs> AdClosed;

		public InterstitialAd(string adUnitId) { }

		public void LoadAd(AdRequest request)
		{
			if (destroyed) return;
			loaded = !failLoads;
			EventHandler<EventArgs> handler = loaded ? AdLoaded : AdFailedToLoad;
			if (handler != null) handler(this, EventArgs.Empty);
		}

		/// <summary>Shows a loaded ad, which the user closes at once.</summary>
		public void Show()
		{
			if (!loaded || destroyed) return;
			loaded = false;
			if (AdClosed != null) AdClosed(this, EventArgs.Empty);
		}

		public void Destroy() { destroyed = true; }
	}
}
