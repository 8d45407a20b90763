/*
 * Video ad source with separate availability checks and show calls for plain and rewarded videos,
 * each reporting a ShowResult.
 */
using System;
using UnityEngine.Advertisements;


    public interface IVideoAds
    {
        bool CanShowVideo();
        void ShowVideo(Action<ShowResult> completed);

        bool CanShowRewarded();
        void ShowRewardedVideo(Action<ShowResult> completed);
    }
