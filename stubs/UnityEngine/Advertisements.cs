// Stand-in for Unity Ads (UnityEngine.Advertisements): ready unless a host or test says otherwise; a shown video ends Finished.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		/// <summary>Host/test setter: whether a video is available.</summary>
		public static bool ready = true;
		/// <summary>How many videos were shown to the end.</summary>
		public static int shownCount;
		static Advertisement() { Engine.Resetting += () => { ready = true; shownCount = 0; }; }

		public static bool IsReady(string placementId = null) { return ready; }

		/// <summary>Finished when ready, else Failed; the callback runs at once.</summary>
		public static void Show(string zoneId = null, ShowOptions options = null)
		{
			if (ready) shownCount++;
			options?.resultCallback?.Invoke(ready ? ShowResult.Finished : ShowResult.Failed);
		}
	}
}
