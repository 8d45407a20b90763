using System;
using UnityEngine;

public class SendMailButton : MonoBehaviour
{
	private void OnClick()
	{
		string operatingSystem = SystemInfo.operatingSystem;
		string deviceModel = SystemInfo.deviceModel;
		string uID = DataModel.PlayerInfo.UID;
		string bundleVersion = BundleUtilities.BundleVersion;
		string email = "support@gamestudio.example";
		string text = Localization.Get("EmailSubjectKey");
		string text2 = Localization.Get("EmailBodyKey1");
		// The body template takes four slots in this order: user id, build version, device model
		// and operating system.
		text2 = string.Format(text2, new object[] { uID, bundleVersion, deviceModel, operatingSystem });
		string text3 = Localization.Get("EmailBodyKey2");
		SendMailButton.SendMail(email, text, text2 + text3);
	}

	public static void SendMail(string email, string subject, string body)
	{
		string text = string.Concat(new string[]
		{
			"mailto:",
			email,
			"?subject=",
			WWW.EscapeURL(subject),
			"&body=",
			WWW.EscapeURL(body)
		});
		// EscapeURL turns spaces into "+", which mail apps show as-is; "%20" keeps them as spaces.
		// A real "+" has already been escaped by then, so it stays.
		text = text.Replace("+", "%20");
		GameAnalyticsEvents.SendMail();
		Application.OpenURL(text);
	}
}
