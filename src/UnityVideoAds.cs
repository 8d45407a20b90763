using System;
using UnityEngine.Advertisements;

/// <summary>
/// IVideoAds over Unity Ads: the default zone for videos, the rewarded zone for rewarded ones.
/// </summary>
public class UnityVideoAds : IVideoAds
{
	private const string REWARDED_ZONE = "rewardedVideo";

	public bool CanShowVideo()
	{
		return Advertisement.IsReady();
	}

	public void ShowVideo(Action<ShowResult> completed)
	{
		Advertisement.Show(null, new ShowOptions { resultCallback = completed });
	}

	public bool CanShowRewarded()
	{
		return Advertisement.IsReady(REWARDED_ZONE);
	}

	public void ShowRewardedVideo(Action<ShowResult> completed)
	{
		Advertisement.Show(REWARDED_ZONE, new ShowOptions { resultCallback = completed });
	}
}
