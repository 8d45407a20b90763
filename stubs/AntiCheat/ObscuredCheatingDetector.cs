// Stand-in for Anti-Cheat Toolkit's ObscuredCheatingDetector: keeps the callback; a host or test reports the cheating.
using System;
using UnityEngine;

namespace CodeStage.AntiCheat.Detectors
{
	public static class ObscuredCheatingDetector
	{
		static Action onDetected;

		static ObscuredCheatingDetector()
		{
			Engine.Resetting += StopDetection;
		}

		public static void StartDetection(Action callback)
		{
			onDetected = callback;
		}

		static void StopDetection()
		{
			onDetected = null;
		}

		/// <summary>Host/test hook: a tampered obscured value was found; the callback runs once, then detection stops.</summary>
		public static void ReportCheating()
		{
			Action callback = onDetected;
			onDetected = null;
			if (callback != null) callback();
		}
	}
}
