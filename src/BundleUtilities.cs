/*
 * Reads the app's Android package name, version name and version code through JNI calls on the
 * current Unity activity. Each property fetches CurrentActivity afresh. The version properties
 * then pass the package name to GetPackageInfo and read one field of the returned PackageInfo
 * object. BundleLink and WPBundleID return empty strings.
 */
using UnityEngine;

public class BundleUtilities
{
	
	public static string BundleLink 
	{
		get { return string.Empty; }
	}

	public static string BundleIdentifier
	{
		get 
		{
			AndroidJavaObject activity = CurrentActivity;
			return activity.Call<string>("getPackageName");
		}
	}


	static string WPBundleID
	{
		get
		{
			return string.Empty;
		}
	}
	
	public static string BundleVersion
	{
		get 
		{			
			AndroidJavaObject activity = CurrentActivity;	            
			string packageName = activity.Call<string>("getPackageName");
			// Passing the activity that was already fetched lets GetPackageInfo skip a second
			// lookup of the UnityPlayer class.
			AndroidJavaObject info = GetPackageInfo(packageName, activity);
			
			return info.Get<string>("versionName");
		}
	}
	
	public static int BundleVersionCode
	{
		get 
		{
			
			AndroidJavaObject activity = CurrentActivity;
			string packageName = activity.Call<string>("getPackageName");
			AndroidJavaObject info = GetPackageInfo(packageName, activity);
			
			return info.Get<int>("versionCode");
		}
	}
	
	static AndroidJavaObject CurrentActivity
	{
		get
		{
			AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			return UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		}
	}
	
	
	/// <summary>
	/// An options value of 0 asks the package manager for plain package info with no extra flag
	/// sections. A null activity falls back to CurrentActivity.
	/// </summary>
	static AndroidJavaObject GetPackageInfo(string packageName, AndroidJavaObject mCurrentActivity = null, int options = 0)
	{
		if (mCurrentActivity == null)
		{
			mCurrentActivity = CurrentActivity;
		}


		return mCurrentActivity.Call<AndroidJavaObject>("getPackageManager").Call<AndroidJavaObject>("getPackageInfo",packageName, options);
	}
}
