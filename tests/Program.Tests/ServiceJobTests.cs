/*
 * Drives the menu scene through service-facing features and checks what they log, store and show:
 * cross-promotion offers, the return reminder, social sign-in and score posting, achievements,
 * outside links, ads, platform configuration, cheat flags and country lookup. Most tests load the
 * menu and act through Do commands. They then read PlayerPrefs, static fakes such as
 * ELANManager.scheduled or Social.scores, or URLs captured from the log. Logged must be called
 * before the action whose messages it should collect, because it only sees messages logged after
 * it subscribes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CodeStage.AntiCheat.Detectors;
using GoogleMobileAds.Api;
using ObreDor;
using Parse;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class ServiceJobTests : GameTest
{
	/// <summary>The rest of each message logged from now on that starts with prefix.</summary>
	static List<string> Logged(string prefix)
	{
		var found = new List<string>();
		// Each call adds another handler that stays subscribed, so the returned list keeps filling
		// for the rest of the test, and indexes into it count every matching message since the
		// call.
		Application.logMessageReceived += (m, s, t) => { if (m.StartsWith(prefix)) found.Add(m.Substring(prefix.Length)); };
		return found;
	}

	[Fact]
	public void CrossOffersFillTheMenuAndMoreGames()
	{
		Load(Constants.Scenes.MENU);
		var names = CrossOfferManager.Offers.Select(o => o.name).ToList();
		// The menu must hold the three offers in this order, and the caption shown on the menu
		// must be one of them.
		Assert.Equal(new[] { "Drive Motors 2", "Airborne Driver 2", "Traffic Nations 2" }, names);
		Assert.Contains(Text("Menu/CrossOffer/Caption"), names);

		// Subscribed before the click so the URL opened from the More Games list is captured.
		var urls = Logged("OpenURL ");
		Do("click MoreGames");
		// The list is the last window opened, and the captions of its CrossOfferView items must
		// follow the offer order.
		var views = Windows.GetLastWindow().GetComponent<DynamicScrollView>().currentItems.Select(i => i.GetComponent<CrossOfferView>()).ToList();
		Assert.Equal(names, views.Select(v => v.caption.text));
		Assert.Equal("Try to be one of the fastest drivers in the global leaderboards!", views[1].description.text);
		views[1].OpenURL();
		Assert.Equal(new[] { "market://details?id=com.obredor.airbornedriver2" }, urls);
	}

	[Fact]
	public void MenuReplacesTheReminder()
	{
		// An earlier notification is sent and its id stored under the Android key, so loading the
		// menu must cancel it and leave exactly one reminder.
		new ELANNotification { title = "old" }.send();
		PlayerPrefs.SetString("NOTIFICATIONS_ANDROID", "|1");
		Load(Constants.Scenes.MENU);
		var push = Assert.Single(ELANManager.scheduled);
		Assert.Equal("The road is waiting!", push.title);
		// The reminder fires three days after today at 20:32:30 local time, so a load on a Monday
		// gives Thursday 20:32:30; two seconds of tolerance absorb time spent during the test.
		Assert.Equal(DateTime.Now.Date.AddDays(3).AddHours(20).AddMinutes(32).AddSeconds(30), push.fireDate, TimeSpan.FromSeconds(2));
		// The stored list is rewritten to hold only the new reminder's id, keeping the leading
		// separator.
		Assert.Equal("|" + push.ID, PlayerPrefs.GetString("NOTIFICATIONS_ANDROID"));
	}

	[Fact]
	public void SocialSignInOpensScreensAndGetsRaceScores()
	{
		Load(Constants.Scenes.MENU);
		// IsLogined reports signed in whenever running in the editor, so the flag is turned off to
		// test the real sign-in path.
		Application.isEditor = true;
		Assert.True(SocialPlayer.IsLogined);
		Application.isEditor = false;
		Assert.False(SocialPlayer.IsLogined);
		Do("click Login");
		Assert.True(SocialPlayer.IsLogined);
		var screens = Logged("Show");
		Do("click Achievements");
		Do("click Leaderboards");
		Assert.Equal(new[] { "AchievementsUI", "LeaderboardUI" }, screens);

		Advertisement.ready = false;
		Do("click Play");
		Do("drive 20");
		Do("wait 3");
		// The hit and the Finish tap end the race, and its distance and points are then posted to
		// the two leaderboards as whole numbers.
		Do("hit MobLayer hard");
		Do("tap Finish");
		Race race = DataModel.RaceManager.CurrentRace;
		Assert.True(race.Distance > 5);
		Assert.Equal((int)race.Distance, Social.scores[SocialPlayer.DISTANCE_LEADERBOARD]);
		Assert.Equal((int)race.PointsWithBonus, Social.scores[SocialPlayer.POINTS_LEADERBOARD]);

		var users = new SocialUsersController();
		// There are three raw entries: two carry a profile key and one has an empty profile
		// dictionary. Only the entry keyed local is expected to become a profile.
		users.LoadUsers(new object[] { Profile("local"), Profile("stranger"), new Dictionary<string, object> { { "profile", new Dictionary<string, object>() } } });
		// The private userProfiles field is read through reflection with the base class's Hidden
		// binding flags.
		var profiles = (List<UnityEngine.SocialPlatforms.IUserProfile>)typeof(SocialUsersController).GetField("userProfiles", Hidden).GetValue(users);
		Assert.Equal("local", Assert.Single(profiles).id);
	}

	static Dictionary<string, object> Profile(string key)
	{
		// Builds one raw user entry in the nested shape LoadUsers reads: a profile dictionary
		// holding the user's key.
		return new Dictionary<string, object> { { "profile", new Dictionary<string, object> { { "key", key } } } };
	}

	[Fact]
	public void DistanceAchievementIsShownAndSaved()
	{
		Load(Constants.Scenes.MENU);
		// 600 of the 1000 m goal is saved as progress without showing the banner; the next 400 m
		// reach 1000 and complete the achievement.
		GameAnalyticsEvents.ReportDistance(600);
		Assert.False(Player.Find("Game").transform.Find("Achievement").gameObject.activeSelf);
		Assert.Contains("\"Distance\":{\"progress\":600,", PlayerPrefs.GetString(Constants.Prefs.ACTIONS_MANAGER));
		GameAnalyticsEvents.ReportDistance(400);
		Assert.Equal("Long road", Text("Game/Achievement/Title"));
		Assert.Equal("Drive 1000 m in total.", Text("Game/Achievement/Description"));
		Assert.Equal(UserActionStatus.Done, UserActionsManager.Instance.actions.Single(a => a.id == "Distance").status);
		// The saved JSON now holds progress 1000, with the status stored as the enum's integer
		// value.
		Assert.Contains("\"Distance\":{\"progress\":1000,\"status\":" + (int)UserActionStatus.Done, PlayerPrefs.GetString(Constants.Prefs.ACTIONS_MANAGER));
		// The banner hides itself after about three seconds.
		Do("wait 3.1");
		Assert.False(Player.Find("Game").transform.Find("Achievement").gameObject.activeSelf);
	}

	[Fact]
	public void MenuLinksMailRateAndBonus()
	{
		Load(Constants.Scenes.MENU);
		var urls = Logged("OpenURL ");
		// Bonus is clicked twice, and each click opens the bonus link; gold is read only after
		// both clicks.
		foreach (var button in new[] { "Site", "Community", "FreeStuff", "Bonus", "Bonus", "Mail" }) Do("click " + button);
		Assert.Equal(1000, (int)DataModel.PlayerInfo.Gold);
		Assert.Equal("send mail", ParseAnalytics.trackedEvents.Last().Key);
		RateMeController.Instance.TryToShowRate();
		Assert.Equal(WindowType.RateUs, Windows.GetLastWindow().GetWindowType());
		// Rating opens the store page, which is the seventh captured URL. Afterwards TryToShowRate
		// creates no window and RateCancelled is set.
		Do("click Rate");
		RateMeController.Instance.TryToShowRate();
		Assert.Equal(0, Windows.GetCountCreated());
		Assert.True(RateMeController.RateCancelled);
		Assert.Equal(new[] { "http://community.example/", "https://community.example/android", "http://links.example/freestuff", "http://community.example/bonus", "http://community.example/bonus" }, urls.Take(5));
		// The mail body is percent-encoded, with %20 for spaces, %3A for colons and %0A for line
		// breaks, around the player's UID and the version.
		Assert.StartsWith("mailto:support@gamestudio.example?subject=Support%20request&body=User%20id%3A%20" + DataModel.PlayerInfo.UID + "%0AVersion%3A%201.5.00%0A", urls[5]);
		Assert.Equal("market://details?id=" + CurrentBundle.id, urls[6]);
	}

	[Fact]
	public void AdsLoadShowAndClose()
	{
		var ads = new FullscreenAdsWrapper("interstitial");
		int closed = 0;
		// Counts AdClosed events; Show is expected to raise the event once and leave the wrapper
		// reporting no ad available.
		ads.AdClosed += a => closed++;
		Assert.True(ads.IsAvailable);
		ads.Show();
		Assert.Equal(1, closed);
		Assert.False(ads.IsAvailable);
		// With loads forced to fail, a fresh wrapper reports no ad available.
		InterstitialAd.failLoads = true;
		Assert.False(new FullscreenAdsWrapper("interstitial").IsAvailable);

		var results = new List<ShowResult>();
		Assert.True(VideoManager.CanShowVideo());
		// ShowVideo reports through the callback even when no video is ready: Finished when one
		// was shown, Failed when not.
		VideoManager.ShowVideo(results.Add);
		Advertisement.ready = false;
		Assert.False(VideoManager.CanShowVideo());
		VideoManager.ShowVideo(results.Add);
		Assert.Equal(new[] { ShowResult.Finished, ShowResult.Failed }, results);

		AppLovinConfig.Instance.setSdkKey("sdk-key");
		// The SDK key reaches the Java side as a single recorded call.
		Assert.Equal(new[] { "setAppLovinSDKKey(sdk-key)" }, AndroidJavaObject.recordedCalls);
	}

	[Fact]
	public void PlatformConfigAndCheatDetection()
	{
		Load(Constants.Scenes.MENU);
		Assert.Equal("Program", Configurator.Instance.CurrentConfiguration.name);
		var other = Configurator.Instance.GetConfiguration("com.example.other");
		// A configuration for another bundle has three platform entries, and a repeated lookup
		// returns the same instance.
		Assert.Equal(3, other.platformConfigs.Count);
		Assert.Same(other, Configurator.Instance.GetConfiguration("com.example.other"));
		Assert.Equal(CurrentBundle.id, BundleUtilities.BundleIdentifier);
		Assert.Equal("1.5.00", BundleUtilities.BundleVersion);
		Assert.Equal(1500, BundleUtilities.BundleVersionCode);
		// mapRange maps 90 linearly from 0..360 into 0..1, and 90 / 360 = 0.25.
		Assert.Equal(0.25f, GameSystem.mapRange(0f, 360f, 0f, 1f, 90f));

		var menu = Player.Find("Menu").transform;
		// Before the player has paid, Restore is hidden and NoAds is shown.
		Assert.False(menu.Find("Restore").gameObject.activeSelf);
		Assert.True(menu.Find("NoAds").gameObject.activeSelf);
		Assert.Equal("My iOS Device's Open UDID:   " + OpenUDID.GetUDID(), Player.Find("Udid").guiText.text);
		Do("press Set Opt Out, then Get Value");
		Assert.Equal("My iOS Device's Open UDID after opting out:   0000000000000000000000000000000000000000", Player.Find("Udid").guiText.text);

		// Reporting cheating marks the player. Once PaidOnce is set, reloading the menu hides the
		// NoAds button.
		ObscuredCheatingDetector.ReportCheating();
		Assert.True(DataModel.PlayerInfo.IsCheater);
		DataModel.PlayerInfo.PaidOnce = true;
		Load(Constants.Scenes.MENU);
		Assert.False(Player.Find("Menu").transform.Find("NoAds").gameObject.activeSelf);

		Country valid = null, failed = null;
		// With no local server running yet, the lookup fails but still calls back with an invalid
		// Country, which Until waits for.
		CountryUtils.GetCountryInformation(c => failed = c);
		ServiceRuleTests.Until(() => failed != null);
		Assert.False(failed.IsValid);
		// The served body reports success, so the lookup yields a valid Country carrying the city.
		using (ServiceRuleTests.Serve(200, "{\"status\":\"success\",\"country\":\"Norway\",\"countryCode\":\"NO\",\"city\":\"Oslo\"}"))
		{
			CountryUtils.GetCountryInformation(c => valid = c);
			ServiceRuleTests.Until(() => valid != null);
		}
		Assert.True(valid.IsValid);
		Assert.Equal("Oslo", valid.city);
	}
}
