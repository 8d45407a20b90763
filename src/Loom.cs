using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Runs downloads as coroutines on an object of its own, kept across scene loads.
/// </summary>
public class Loom : MonoBehaviour
{
	static Loom instance;

	static Loom Instance
	{
		get
		{
			// A destroyed runner compares equal to null and is replaced.
			if (instance == null)
			{
				var go = new GameObject("Loom");
				DontDestroyOnLoad(go);
				instance = go.AddComponent<Loom>();
			}
			return instance;
		}
	}

	/// <summary>
	/// Calls onDone with the finished request and onResult with its text or its error.
	/// </summary>
	public static void Download(string url, Action<WWW> onDone, Action<Result<string>> onResult)
	{
		Instance.StartCoroutine(DownloadRoutine(url, onDone, onResult));
	}

	static IEnumerator DownloadRoutine(string url, Action<WWW> onDone, Action<Result<string>> onResult)
	{
		var www = new WWW(url);
		yield return www;
		onDone.CallCallback(www);
		var result = string.IsNullOrEmpty(www.error) ? new Result<string> { value = www.text } : new Result<string> { error = www.error };
		onResult.CallCallback(result);
	}
}
