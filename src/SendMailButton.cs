/*
 * On click, builds a support email with a localized subject and a body filled with the player id,
 * bundle version, device model and OS. It then opens the email as a mailto link.
 */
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
		string subject = Localization.Get("EmailSubjectKey");
		string body = Localization.Get("EmailBodyKey1");
		// Placeholders {0} to {3} in the body text receive the UID, version, model and OS in that
		// order.
		body = string.Format(body, uID, bundleVersion, deviceModel, operatingSystem);
		string bodyEnd = Localization.Get("EmailBodyKey2");
		SendMailButton.SendMail(email, subject, body + bodyEnd);
	}

	public static void SendMail(string email, string subject, string body)
	{
		string url = string.Concat(new string[]
		{
			"mailto:",
			email,
			"?subject=",
			WWW.EscapeURL(subject),
			"&body=",
			WWW.EscapeURL(body)
		});
		// URL escaping turns spaces into plus signs, which a mailto link would show as literal
		// pluses, so they are rewritten as %20.
		url = url.Replace("+", "%20");
		GameAnalyticsEvents.SendMail();
		Application.OpenURL(url);
	}
}
