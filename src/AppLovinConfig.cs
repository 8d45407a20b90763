/*
 * Passes an AppLovin SDK key from Unity to a Java bridge on Android: Instance builds the object on
 * first use, its constructor fetches the bridge singleton, and setSdkKey forwards the key through
 * it.
 */
using UnityEngine;

public class AppLovinConfig
{
    private static AppLovinConfig mInstance = null;
    private const string AndroidBridge = "com.supersonic.unity.androidbridge.AndroidBridge";
    private static AndroidJavaObject _androidBridge = null;

    public static AppLovinConfig Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new AppLovinConfig();
            }

            return mInstance;
        }
    }

    public AppLovinConfig()
    {
        using (AndroidJavaClass bridgeClass = new AndroidJavaClass(AndroidBridge))
        {
            // The bridge is kept in a static field, so every instance shares whichever bridge was
            // fetched last.
            _androidBridge = bridgeClass.CallStatic<AndroidJavaObject>("getInstance");
        }
    }

    public void setSdkKey(string key)
    {
        _androidBridge.Call("setAppLovinSDKKey", key);
    }
}
