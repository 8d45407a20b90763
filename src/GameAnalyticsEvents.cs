/*
 * Routes game events to two sinks. Purchases, final results, cheating and mail go to Parse
 * analytics as named events with string parameters. In-run stats go to UserActionsManager as
 * category amounts. Final distance and points also go to SocialPlayer before the Parse event is
 * sent.
 */
using System.Collections.Generic;
using Parse;

public class GameAnalyticsEvents
{
	public static void BoughtBooster (BoosterType booster)
	{
		// The Parse call is not awaited, so tracking runs in the background and this method
		// returns at once.
		ParseAnalytics.TrackEventAsync ("BoughtBooster", new Dictionary<string, string> { { "booster", booster.ToString () } });
	}

	public static void Buy (BuyableItem item)
	{
		ParseAnalytics.TrackEventAsync ("BuyItem", new Dictionary<string, string> { { "type", item.itemType.ToString () }, { "id", item.id.ToString () } });
	}

	public static void ReportDistance (float delta)
	{
		UserActionsManager.Instance.RegisterEvent (UserActionCategory.Distance, delta);
	}

	public static void ReportRevive (ReviveReason reason)
	{
		// Every revive registers as one ReviveCrash event, whatever reason is passed in.
		UserActionsManager.Instance.RegisterEvent (UserActionCategory.ReviveCrash, 1);
	}

	public static void ReportCrash ()
	{
		UserActionsManager.Instance.RegisterEvent (UserActionCategory.Crash, 1);
	}

	public static void ReportScore (float delta)
	{
		UserActionsManager.Instance.RegisterEvent (UserActionCategory.Points, delta);
	}

	public static void ReportOncomingLane (int delta)
	{
		UserActionsManager.Instance.RegisterEvent (UserActionCategory.OncomingLane, delta);
	}

	public static void ReportMaxCombo (int max)
	{
		UserActionsManager.Instance.RegisterEvent (UserActionCategory.Combo, max);
	}

	/// <summary>
	/// Defaults to one near miss per call; pass a larger count to report several at once.
	/// </summary>
	public static void ReportNearMiss (int delta = 1)
	{
		UserActionsManager.Instance.RegisterEvent (UserActionCategory.NearMiss, delta);
	}

	public static void ReportFinalDistance (int count)
	{
		SocialPlayer.ReportDistance (count);
		// Parse parameters are strings, so a count of 1500 is sent as the text "1500".
		ParseAnalytics.TrackEventAsync ("Distance", new Dictionary<string, string> { { "distance", count.ToString () } });
	}

	public static void ReportCarCollide (int delta = 1)
	{
		UserActionsManager.Instance.RegisterEvent (UserActionCategory.CarCollide, delta);
	}

	public static void ReportFinalPoints (int count)
	{
		SocialPlayer.ReportScore (count);
		ParseAnalytics.TrackEventAsync ("Points", new Dictionary<string, string> { { "points", count.ToString () } });
	}
	
	public static void ReportCheater()
	{
		ParseAnalytics.TrackEventAsync("cheater");
	}

	public static void SendMail()
	{
		ParseAnalytics.TrackEventAsync ("send mail");
	}
}
