// Stand-in for UnityEngine's device side (Screen, SystemInfo, JNI bridge): fixed values, and Java calls answered from Application.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Screen
	{
		/// <summary>
		/// Fixed, writable sizes that each reset restores, unlike Unity, where these are read-only
		/// and report the real display.
		/// </summary>
		public static int width = 1280, height = 720;
		public static int sleepTimeout = SleepTimeout.SystemSetting;
		static Screen() { Engine.Resetting += () => { width = 1280; height = 720; sleepTimeout = SleepTimeout.SystemSetting; }; }
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1, SystemSetting = -2;
	}

	public static class SystemInfo
	{
		public static string deviceName { get { return "Stand-in Device"; } }
		public static string deviceModel { get { return "Stand-in Model"; } }
		public static string operatingSystem { get { return "Stand-in OS (" + Environment.OSVersion + ")"; } }
	}

	/// <summary>What a missing Java class, method or field raises.</summary>
	public class AndroidJavaException : Exception
	{
		public AndroidJavaException(string message) : base(message) { }
	}

	/// <summary>A pretend Java object: answers only the calls the game makes; anything else throws.</summary>
	public class AndroidJavaObject : IDisposable
	{
		/// <summary>Calls made on the ad bridge, e.g. "setAppLovinSDKKey(key)".</summary>
		public static readonly List<string> recordedCalls = new List<string>();
		static readonly Dictionary<IntPtr, AndroidJavaObject> handles = new Dictionary<IntPtr, AndroidJavaObject>();
		static AndroidJavaObject() { Engine.Resetting += () => { recordedCalls.Clear(); handles.Clear(); }; }

		internal readonly string kind;
		internal AndroidJavaObject[] items;
		internal AndroidJavaObject(string kind) { this.kind = kind; }

		/// <summary>
		/// Releases nothing here; in Unity, Dispose frees the Java reference the object holds.
		/// </summary>
		public void Dispose() { }
		public IntPtr GetRawObject() { var h = new IntPtr(handles.Count + 1); handles[h] = this; return h; }
		internal static AndroidJavaObject FromRaw(IntPtr raw) { return handles.TryGetValue(raw, out var o) ? o : throw new AndroidJavaException("invalid JNI reference"); }

		public void Call(string methodName, params object[] args) { Invoke(methodName, args); }
		public T Call<T>(string methodName, params object[] args) { return (T)Invoke(methodName, args); }
		public T Get<T>(string fieldName) { return (T)Invoke(fieldName, null); }

		// Methods and fields share one table, keyed by the object's kind and the member name.
		internal object Invoke(string member, object[] args)
		{
			switch (kind + "." + member)
			{
				case "com.unity3d.player.UnityPlayer.currentActivity": return new AndroidJavaObject("activity");
				case "activity.getPackageName": return Application.bundleIdentifier;
				case "activity.getApplication": return new AndroidJavaObject("application");
				case "activity.getPackageManager": return new AndroidJavaObject("packageManager");
				case "packageManager.getPackageInfo":
					if ((string)args[0] != Application.bundleIdentifier) throw new AndroidJavaException("android.content.pm.PackageManager$NameNotFoundException: " + args[0]);
					return new AndroidJavaObject("packageInfo");
				case "packageInfo.versionName": return Application.version;
				// The version code is built from the digits of the version string, so "1.2.3"
				// gives 123 and a version with no digits gives 0, whereas Android keeps it as its
				// own integer.
				case "packageInfo.versionCode": var digits = new string((Application.version ?? "").Where(char.IsDigit).ToArray()); return digits.Length == 0 ? 0 : int.Parse(digits);
				case "android.accounts.AccountManager.get": return new AndroidJavaObject("accountManager");
				case "accountManager.getAccountsByType": return new AndroidJavaObject("array") { items = new AndroidJavaObject[0] };
				case "com.supersonic.unity.androidbridge.AndroidBridge.getInstance": return new AndroidJavaObject("bridge");
				case "bridge.setAppLovinSDKKey": recordedCalls.Add(member + "(" + string.Join(",", args) + ")"); return null;
			}
			throw new AndroidJavaException("java.lang.NoSuchMethodError: " + kind + "." + member);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		static readonly string[] known = { "com.unity3d.player.UnityPlayer", "android.accounts.AccountManager", "com.supersonic.unity.androidbridge.AndroidBridge" };
		public AndroidJavaClass(string className) : base(className)
		{
			if (!known.Contains(className)) throw new AndroidJavaException("java.lang.ClassNotFoundException: " + className);
		}
		public T CallStatic<T>(string methodName, params object[] args) { return (T)Invoke(methodName, args); }
		public T GetStatic<T>(string fieldName) { return (T)Invoke(fieldName, null); }
	}

	public static class AndroidJNIHelper
	{
		/// <summary>Turns a Java array reference into an array of T's element type.</summary>
		public static T ConvertFromJNIArray<T>(IntPtr array)
		{
			var items = AndroidJavaObject.FromRaw(array).items ?? throw new AndroidJavaException("not an array");
			var result = Array.CreateInstance(typeof(T).GetElementType(), items.Length);
			Array.Copy(items, result, items.Length);
			return (T)(object)result;
		}
	}
}
