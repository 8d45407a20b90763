/*
 * Lazily creates one local push implementation, chosen by the running platform, and hands it out
 * through Instance.
 */
using UnityEngine;
using System;

public static class LocalPushes
{
	static ILocalPush localPush;

	public static ILocalPush Instance
	{
		get
		{
			// When the platform matches no case, localPush stays null. Every access then repeats
			// the check, and callers must handle a null result.
			if (localPush == null)
				GenerateLocalPush ();
			return localPush;
		}
	}

	static void GenerateLocalPush()
	{
		switch (UnityExtensions.platform) 
		{
			case RuntimePlatform.Android:
				localPush = new AndroidLocalPush ();
				break;
			case RuntimePlatform.IPhonePlayer:
				localPush = new iPhoneLocalPush ();
				break;
		}
	}
}


public class iPhoneLocalPush : ILocalPush
{
	public void SchedulePush (string caption, string text, DateTime time, bool vibrate = false, string soundName = null)
	{
	}
	public void SchedulePush (string caption, string text, int delaySeconds, bool vibrate = false, string soundName = null)
	{
	}
	public void ClearAllPushes ()
	{
	}
}
