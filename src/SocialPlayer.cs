/*
 * Wraps Unity's Social API for sign-in, achievement and leaderboard panels and score reports. In
 * the editor a cached EditorLocalUser stands in for Social.localUser. Each panel call signs in
 * first and opens only on success. Scores go to the "points" or "distance" board only when already
 * signed in; otherwise they are dropped.
 */
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

/// <summary>
/// The player on the platform's social service: sign-in, achievements, leaderboards.
/// </summary>
public class SocialPlayer
{
	public const string POINTS_LEADERBOARD = "points";
	public const string DISTANCE_LEADERBOARD = "distance";

	private static ILocalUser editorUser;

	private static ILocalUser LocalUser
	{
		get
		{
			if (!Application.isEditor)
			{
				return Social.localUser;
			}
			// Created once and reused, so in the editor the sign-in state lasts between calls.
			return editorUser ?? (editorUser = new EditorLocalUser());
		}
	}

	public static bool IsLogined
	{
		get { return LocalUser.authenticated; }
	}

	public static void Login(Action<bool> callback)
	{
		LocalUser.Authenticate(success =>
		{
			if (callback != null)
			{
				callback(success);
			}
		});
	}

	public static void OpenAchievements()
	{
		Login(success =>
		{
			if (success)
			{
				Social.ShowAchievementsUI();
			}
		});
	}

	public static void OpenLeaderboards()
	{
		Login(success =>
		{
			if (success)
			{
				Social.ShowLeaderboardUI();
			}
		});
	}

	public static void ReportScore(int points)
	{
		Report(points, POINTS_LEADERBOARD);
	}

	public static void ReportDistance(int distance)
	{
		Report(distance, DISTANCE_LEADERBOARD);
	}

	private static void Report(long value, string board)
	{
		if (IsLogined)
		{
			// The null callback means the outcome of the report is never checked.
			Social.ReportScore(value, board, null);
		}
	}
}
