using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the engine afresh, keeps PlayerPrefs in a new folder, sends every web request to
/// this machine and fails when the game logs an error or an exception.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected const BindingFlags Hidden = BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance;
	protected readonly List<string> errors = new List<string>();
	readonly string folder = Path.Combine(Path.GetTempPath(), "program-tests", Guid.NewGuid().ToString("N"));

	protected GameTest()
	{
		Engine.Reset();
		Application.persistentDataPath = folder;
		Application.bundleIdentifier = CurrentBundle.id;
		Application.version = CurrentBundle.version;
		WWW.redirectHost = "http://127.0.0.1:9";
		((IList)typeof(ObreDor.Windows).GetField("windows", Hidden).GetValue(null)).Clear();
		typeof(Configurator).GetField("instance", Hidden).SetValue(null, null);
		typeof(UserActionsManager).GetField("instance", Hidden).SetValue(null, null);
		PauseManager.setPause(false, true);
		Application.logMessageReceived += Collect;
	}

	void Collect(string message, string stack, LogType type)
	{
		if (type == LogType.Exception || type == LogType.Error) errors.Add(message);
	}

	public void Dispose()
	{
		Application.logMessageReceived -= Collect;
		Engine.Reset();
		if (Directory.Exists(folder)) Directory.Delete(folder, true);
		Assert.Empty(errors);
	}

	/// <summary>Loads a scene as the start builds it and runs its first frames.</summary>
	protected static void Load(string scene)
	{
		Scenes.Register();
		Application.LoadLevel(scene);
		Player.Run(2);
	}

	/// <summary>A command of the start: click, tap, key, drive, hit, pass, wait...</summary>
	protected static void Do(string command)
	{
		Player.Execute(command);
	}

	protected static T Find<T>(string name)
	{
		return Player.Find(name).GetComponent<T>();
	}

	/// <summary>Whether a window's image effect (Blur, GrayscaleEffect) is on.</summary>
	protected static bool EffectOn<T>() where T : Behaviour
	{
		return UnityEngine.Object.FindObjectsOfType(typeof(T)).OfType<T>().Any(e => e.enabled);
	}

	protected static string Text(string name)
	{
		return Find<UILabel>(name).text;
	}
}
