/*
 * Sets the global shader LOD cap at Start by platform: 1000 on Android, raised to 1200 when the
 * HDAndroid preference is nonzero, 1200 on iPhone, and 100000 elsewhere. On Android it also stores
 * the device's account names, joined with commas, in androidAccountEmail and in
 * DataModel.PlayerInfo.emails.
 */
using UnityEngine;

using System;
using System.Text;

public class PlatformInitializer : MonoBehaviour {
	
	public static string androidAccountEmail;
	void Start () {
		
		Shader.globalMaximumLOD = 100000;
		
		
		if(Application.platform == RuntimePlatform.Android)
		{
			Shader.globalMaximumLOD = 1000;
			androidAccountEmail = GetAndroidAccount();
			DataModel.PlayerInfo.emails = androidAccountEmail;
			
			int hd = PlayerPrefs.GetInt("HDAndroid", 0);
			if(hd != 0)
			{
				Shader.globalMaximumLOD = 1200;
			}
		}
		
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			Shader.globalMaximumLOD = 1200;
		}

	}
	
	/// <summary>
	/// Reaches AccountManager through Android Java interop and the current activity's application,
	/// and lists the accounts of type "com.google". Two accounts give "a,b", none give an empty
	/// string, and any exception is logged and returns an empty string.
	/// </summary>
	static string GetAndroidAccount()
	{
		try
		{
			using(AndroidJavaClass AccountManager = new AndroidJavaClass("android.accounts.AccountManager")) 
			{
				
				using(AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
				{
					AndroidJavaObject currentActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
					AndroidJavaObject context = currentActivity.Call<AndroidJavaObject>("getApplication");
					AndroidJavaObject manager = AccountManager.CallStatic<AndroidJavaObject>("get",context);
					AndroidJavaObject account = manager.Call<AndroidJavaObject>("getAccountsByType","com.google");
					AndroidJavaObject[] accounts = AndroidJNIHelper.ConvertFromJNIArray<AndroidJavaObject[]>(account.GetRawObject());
					
					StringBuilder sb = new StringBuilder();
					int length = accounts.Length;
					for(int i=0;i<length;i++)
					{
						sb.Append(accounts[i].Get<string>("name"));
						if(i != length - 1)
						{
							sb.Append(",");
						}
					}
					
					return sb.ToString();
				}
			}
			
		}
		catch(Exception e)
		{
			Debug.LogException(e);
			
		}
		return string.Empty;
	}
}
