// Stand-in for OpenUDID: a random 40-hex-digit id made once and kept in PlayerPrefs; opted out gives 40 zeros.
using System;
using UnityEngine;

public static class OpenUDID
{
	const string IdKey = "OpenUDID", OptOutKey = "OpenUDID_optOut";
	const string OptedOut = "0000000000000000000000000000000000000000";

	public static string GetUDID()
	{
		if (PlayerPrefs.GetInt(OptOutKey, 0) != 0) return OptedOut;
		string id = PlayerPrefs.GetString(IdKey, "");
		if (id.Length == 0)
		{
			id = (Guid.NewGuid().ToString("N") + Guid.NewGuid().ToString("N")).Substring(0, 40);
			PlayerPrefs.SetString(IdKey, id);
		}
		return id;
	}

	public static string value()
	{
		return GetUDID();
	}

	/// <summary>Opting out hides the id (kept for when the user opts back in).</summary>
	public static void setOptOut(bool optOut)
	{
		PlayerPrefs.SetInt(OptOutKey, optOut ? 1 : 0);
	}
}
