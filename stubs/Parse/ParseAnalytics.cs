// Stand-in for Parse's ParseAnalytics: records the events in a list instead of sending them.
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;

namespace Parse
{
	public static class ParseAnalytics
	{
		/// <summary>The tracked events: name and dimensions (null when none); app opens are named "AppOpened".</summary>
		public static readonly List<KeyValuePair<string, IDictionary<string, string>>> trackedEvents =
			new List<KeyValuePair<string, IDictionary<string, string>>>();

		static ParseAnalytics()
		{
			Engine.Resetting += trackedEvents.Clear;
		}

		public static Task TrackAppOpenedAsync()
		{
			return TrackEventAsync("AppOpened");
		}

		public static Task TrackEventAsync(string name, IDictionary<string, string> dimensions = null)
		{
			trackedEvents.Add(new KeyValuePair<string, IDictionary<string, string>>(name, dimensions));
			return Task.CompletedTask;
		}
	}
}
