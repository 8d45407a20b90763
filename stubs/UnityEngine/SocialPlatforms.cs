// Stand-in for UnityEngine.Social and UnityEngine.SocialPlatforms: a local user that signs in; scores kept locally; the screens and scores asked for are logged.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	public enum UserState { Online, Offline, Playing }

	public interface IUserProfile
	{
		string userName { get; }
		string id { get; }
		bool isFriend { get; }
		UserState state { get; }
		Texture2D image { get; }
	}

	public interface ILocalUser : IUserProfile
	{
		void Authenticate(Action<bool> callback);
		void LoadFriends(Action<bool> callback);
		IUserProfile[] friends { get; }
		bool authenticated { get; }
		bool underage { get; }
	}
}

namespace UnityEngine
{
	public static class Social
	{
		/// <summary>The signed-in player; authenticated after Authenticate.</summary>
		class LocalUser : ILocalUser
		{
			public string userName { get { return SystemInfo.deviceName; } }
			public string id { get { return "local"; } }
			public bool isFriend { get { return false; } }
			public UserState state { get { return authenticated ? UserState.Online : UserState.Offline; } }
			public Texture2D image { get { return null; } }
			public IUserProfile[] friends { get; } = new IUserProfile[0];
			public bool authenticated { get; private set; }
			public bool underage { get { return false; } }
			/// <summary>
			/// This succeeds at once, in the same call, every time, while Unity's Authenticate can
			/// report failure or answer later.
			/// </summary>
			public void Authenticate(Action<bool> callback) { authenticated = true; callback?.Invoke(true); }
			public void LoadFriends(Action<bool> callback) { callback?.Invoke(authenticated); }
		}

		static LocalUser user = new LocalUser();
		/// <summary>Best reported score per leaderboard id.</summary>
		public static readonly Dictionary<string, long> scores = new Dictionary<string, long>();
		static Social() { Engine.Resetting += () => { user = new LocalUser(); scores.Clear(); }; }

		public static ILocalUser localUser { get { return user; } }

		/// <summary>Fails (false) unless the user is signed in.</summary>
		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			Debug.Log("ReportScore " + score + " to " + board + (user.authenticated ? "" : " (not signed in)"));
			if (user.authenticated && (!scores.TryGetValue(board, out long best) || score > best)) scores[board] = score;
			callback?.Invoke(user.authenticated);
		}
		public static void ShowAchievementsUI() { Debug.Log("ShowAchievementsUI"); }
		public static void ShowLeaderboardUI() { Debug.Log("ShowLeaderboardUI"); }
		/// <summary>Only the local user is known.</summary>
		public static void LoadUsers(string[] userIDs, Action<IUserProfile[]> callback)
		{
			callback?.Invoke(userIDs.Contains(user.id) ? new IUserProfile[] { user } : new IUserProfile[0]);
		}
	}
}
