using System;
using UnityEngine;

public static class UnityExtensions
{
	public static RuntimePlatform platform
	{
		get { return Application.platform; }
	}

	public static void CallCallback<T>(this Action<T> callback, T arg)
	{
		if (callback != null) callback(arg);
	}

	public static void CallCallback<T1, T2>(this Action<T1, T2> callback, T1 arg1, T2 arg2)
	{
		if (callback != null) callback(arg1, arg2);
	}

	/// <summary>
	/// A multiplier as a change in percent: 1.2 is "+20%", 1 is "+0%", 0.9 is "-10%".
	/// </summary>
	public static string PlusPercent(this float multiplier)
	{
		var percent = Mathf.RoundToInt((multiplier - 1f) * 100f);
		return (percent >= 0 ? "+" : string.Empty) + percent + "%";
	}

	/// <summary>
	/// The same day at the given time.
	/// </summary>
	public static DateTime ChangeTime(this DateTime date, int hour, int minute, int second)
	{
		return new DateTime(date.Year, date.Month, date.Day, hour, minute, second, date.Kind);
	}

	public static void SetParent(this GameObject gameObject, GameObject parent)
	{
		SetParent(gameObject.transform, parent.transform);
	}

	/// <summary>
	/// Parents the object and puts it at the parent's origin, unrotated, with scale one.
	/// </summary>
	public static void SetParent(this Component component, Transform parent)
	{
		var transform = component.transform;
		transform.parent = parent;
		transform.localPosition = Vector3.zero;
		transform.localRotation = Quaternion.identity;
		transform.localScale = Vector3.one;
	}

	public static void SetLayers(this GameObject gameObject, int layer)
	{
		gameObject.layer = layer;
		foreach (Transform child in gameObject.transform) child.gameObject.SetLayers(layer);
	}
}
