/*
 * Wraps one Google Mobile Ads interstitial. Creating it starts a load, a successful load marks it
 * ready, and Show displays it only when ready. Closing raises AdClosed and then destroys the ad,
 * so showing another needs a new Create call.
 */
using System;
using GoogleMobileAds.Api;

public class FullscreenAdsWrapper
{
	public FullscreenAdsWrapper(string admobId)
	{
		Create(admobId);
	}
	
	public event Action<FullscreenAdsWrapper> AdLoaded;
	
	public event Action<FullscreenAdsWrapper> AdFailed;
	
	public event Action<FullscreenAdsWrapper> AdClosed;
	
	public bool IsAvailable { 
		get 
		{ 
			return cached;
		}
	}
	
	public void Show() 
	{
		if (cached)
		{
			interstitial.Show();
		}
	}
	
	public void Create(string admobId)
	{
		interstitial = new InterstitialAd(admobId);
		
		AdRequest request = new AdRequest.Builder().Build();
		
		// The handlers are attached before LoadAd so that no load result is missed.
		interstitial.AdLoaded += (sender, args) => 
		{
			cached = true;
			AdLoaded.CallCallback(this);
		};
		
		interstitial.AdClosed += (sender, args) => 
		{
			AdClosed.CallCallback(this);
			Destroy();
		};
		
		interstitial.AdFailedToLoad += (sender, args) => 
		{
			AdFailed.CallCallback(this);
		};
		
		interstitial.LoadAd(request);
	}
	
	void Destroy()
	{
		interstitial.Destroy();
		interstitial = null;
		cached = false;
	}
	
	InterstitialAd interstitial;
	
	bool cached;
}
