using System;
using UnityEngine.Advertisements;

/// <summary>
/// Video ads of the game, shown through the platform's ad service.
/// </summary>
public static class VideoManager
{
	private static readonly IVideoAds ads = new UnityVideoAds();

	public static bool CanShowVideo()
	{
		return ads.CanShowVideo();
	}

	public static void ShowVideo(Action<ShowResult> completed)
	{
		ads.ShowVideo(completed);
	}
}
