// Stand-in for UnityEngine.Application, Debug and PlayerPrefs (kept in a JSON file under persistentDataPath).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	/// <summary>
	/// Host-settable versions of Unity's Application, Debug and PlayerPrefs: every Debug call ends
	/// in logMessageReceived, and PlayerPrefs sit in one JSON file under persistentDataPath.
	/// </summary>
	public enum RuntimePlatform { IPhonePlayer = 8, Android = 11, WP8Player = 20 }
	public enum SystemLanguage { Belarusian = 5, Chinese = 6, English = 10, Portuguese = 28, Russian = 30, Ukrainian = 38, Unknown = 42 }
	public enum LogType { Error, Assert, Warning, Log, Exception }

	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);
		/// <summary>Every Debug message, as Unity raises it; the host prints or collects them.</summary>
		public static event LogCallback logMessageReceived;
		/// <summary>Raised by Quit; the host ends.</summary>
		public static event Action quitting;

		static string dataPath;
		public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
		public static bool isEditor { get; set; }
		public static bool isPlaying { get { return true; } }
		public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
		public static int targetFrameRate { get; set; }
		public static string bundleIdentifier { get; set; } = string.Empty;
		public static string version { get; set; } = string.Empty;
		public static string loadedLevelName { get; internal set; } = string.Empty;
		public static int loadedLevel { get; internal set; } = -1;
		public static string persistentDataPath
		{
			get { return dataPath ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "Program"); }
			// Unlike Unity, where this path is read-only, it can be set here, and setting it drops
			// the loaded PlayerPrefs so they are read again from the new folder.
			set { dataPath = value; PlayerPrefs.Reset(); }
		}

		public static void LoadLevel(string name) { Engine.LoadLevel(name); }
		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
		public static void Quit()
		{
			Debug.Log("Quit");
			quitting?.Invoke();
		}

		internal static void Log(string message, LogType type) { logMessageReceived?.Invoke(message, string.Empty, type); }

		internal static void Reset()
		{
			platform = RuntimePlatform.Android;
			isEditor = false;
			systemLanguage = SystemLanguage.English;
			loadedLevelName = string.Empty;
			loadedLevel = -1;
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Application.Log(Convert.ToString(message), LogType.Log); }
		public static void LogWarning(object message) { Application.Log(Convert.ToString(message), LogType.Warning); }
		public static void LogError(object message) { Application.Log(Convert.ToString(message), LogType.Error); }
		public static void LogException(Exception exception) { Application.Log(exception.ToString(), LogType.Exception); }
	}

	public static class PlayerPrefs
	{
		class Store
		{
			public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
			public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
			public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
		}

		static Store store;
		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

		static Store Data
		{
			get
			{
				if (store == null)
					store = File.Exists(FilePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath)) : new Store();
				return store;
			}
		}

		/// <summary>
		/// Each Set writes the whole file at once, while Unity writes preferences to disk only on
		/// Save or on quitting.
		/// </summary>
		static void Set<T>(Dictionary<string, T> values, string key, T value)
		{
			values[key] = value;
			Save();
		}

		static T Get<T>(Dictionary<string, T> values, string key, T defaultValue)
		{
			T value;
			return values.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value) { Set(Data.ints, key, value); }
		public static void SetFloat(string key, float value) { Set(Data.floats, key, value); }
		public static void SetString(string key, string value) { Set(Data.strings, key, value); }
		public static int GetInt(string key, int defaultValue = 0) { return Get(Data.ints, key, defaultValue); }
		public static float GetFloat(string key, float defaultValue = 0f) { return Get(Data.floats, key, defaultValue); }
		public static string GetString(string key, string defaultValue = "") { return Get(Data.strings, key, defaultValue); }
		public static bool HasKey(string key) { return Data.ints.ContainsKey(key) || Data.floats.ContainsKey(key) || Data.strings.ContainsKey(key); }

		public static void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(FilePath, JsonSerializer.Serialize(Data));
		}

		internal static void Reset() { store = null; }
	}
}
