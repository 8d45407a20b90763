/*
 * Opens the Android link on Android and the iOS link on every other platform.
 */
using UnityEngine;

public class OpenLinkPlatform : MonoBehaviour {

	public string iosLink = "http://community.example/ios";
	public string androidLink = "https://community.example/android";

	public void OnClick ()
	{
		Application.OpenURL (UnityExtensions.platform == RuntimePlatform.Android ? androidLink : iosLink);
	}

}
