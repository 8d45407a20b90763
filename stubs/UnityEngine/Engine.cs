// Stand-in for the Unity player loop: frames, script messages, coroutines, destruction and scene loading (stand-in-only class).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Drives scripts by hand. Build creates objects and then sends Awake and OnEnable. Step runs
	/// one frame in this order: Start, a physics step, FixedUpdate, Update, Frame, coroutines,
	/// LateUpdate, OnGUI, then due destructions. LoadLevel swaps scenes, and a call made inside
	/// Step waits until that frame ends. Messages reach script methods by reflection, cached by
	/// type, name and argument type, and Reset drops all state so each run starts fresh.
	/// </summary>
	public static class Engine
	{
		internal const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<GameObject> building = new List<GameObject>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly List<string> sceneOrder = new List<string>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static int buildDepth, assetDepth;
		static bool inFrame;
		static string pendingLevel;

		/// <summary>Raised each frame after the scripts' Update.</summary>
		public static event Action Frame;
		/// <summary>Raised by Reset before everything is cleared.</summary>
		public static event Action Resetting;

		internal static IEnumerable<GameObject> Objects { get { return objects.Where(o => !o.destroyed).ToArray(); } }

		/// <summary>Adds a scene that Application.LoadLevel builds by this action.</summary>
		public static void RegisterScene(string name, Action build)
		{
			if (!scenes.ContainsKey(name)) sceneOrder.Add(name);
			scenes[name] = build;
		}

		/// <summary>Creates objects as a scene file does: Awake and OnEnable run after all of them are made and wired.</summary>
		public static void Build(Action build)
		{
			buildDepth++;
			try { build(); }
			finally { buildDepth--; }
			if (buildDepth > 0) return;
			var made = building.ToArray();
			building.Clear();
			foreach (var go in made)
				if (!go.destroyed && (go.transform.parent == null || !made.Contains(go.transform.parent.gameObject)) && go.activeInHierarchy)
					ActivationChanged(go, true);
		}

		/// <summary>Creates a prefab-like asset: its objects get no messages until instantiated.</summary>
		public static T Asset<T>(Func<T> build)
		{
			assetDepth++;
			try { return build(); }
			finally { assetDepth--; }
		}

		/// <summary>Runs one frame of the given length in real seconds.</summary>
		public static void Step(float seconds)
		{
			Time.Advance(seconds);
			inFrame = true;
			try
			{
				foreach (var b in Behaviours(b => !b.started))
					if (!b.started && b.enabled && !b.destroyed && b.gameObject.activeInHierarchy)
					{
						b.started = true;
						Send(b, "Start");
					}
				foreach (var go in Objects.Where(o => o.activeInHierarchy))
					foreach (var body in go.components.OfType<Rigidbody>()) body.Simulate(Time.deltaTime);
				// FixedUpdate runs exactly once per Step, and bodies are simulated with deltaTime.
				// Unity instead runs it zero or more times per frame, once for each fixedDeltaTime
				// step that has passed.
				foreach (var b in Behaviours(b => b.started)) Send(b, "FixedUpdate");
				foreach (var b in Behaviours(b => b.started)) Send(b, "Update");
				Frame?.Invoke();
				foreach (var c in coroutines.ToArray()) Resume(c);
				foreach (var b in Behaviours(b => b.started)) Send(b, "LateUpdate");
				GUILayout.Pass(() => { foreach (var b in Behaviours(b => b.started)) Send(b, "OnGUI"); });
				Input.EndFrame();
				foreach (var pair in doomed.ToArray())
					if (pair.Value <= Time.time)
					{
						doomed.Remove(pair);
						DestroyNow(pair.Key);
					}
			}
			finally { inFrame = false; }
			if (pendingLevel != null)
			{
				string level = pendingLevel;
				pendingLevel = null;
				LoadLevel(level);
			}
		}

		/// <summary>Drops every object, scene, coroutine and setting, as at a fresh start.</summary>
		public static void Reset()
		{
			Resetting?.Invoke();
			foreach (var go in objects.ToArray()) MarkDestroyed(go);
			objects.Clear();
			building.Clear();
			coroutines.Clear();
			doomed.Clear();
			scenes.Clear();
			sceneOrder.Clear();
			pendingLevel = null;
			buildDepth = assetDepth = 0;
			Time.Reset();
			Input.Reset();
			Application.Reset();
			Resources.Reset();
			PlayerPrefs.Reset();
		}

		internal static void LoadLevel(string name)
		{
			if (inFrame) { pendingLevel = name; return; }
			Action build;
			if (!scenes.TryGetValue(name, out build))
			{
				Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			foreach (var go in Objects.Where(o => o.transform.parent == null && !o.kept)) DestroyNow(go);
			Application.loadedLevelName = name;
			Application.loadedLevel = sceneOrder.IndexOf(name);
			Build(build);
			foreach (var b in Behaviours(b => true)) Send(b, "OnLevelWasLoaded", Application.loadedLevel, true);
		}

		static MonoBehaviour[] Behaviours(Func<MonoBehaviour, bool> filter)
		{
			return Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>())
				.Where(b => b.enabled && b.awoken && !b.destroyed && filter(b)).ToArray();
		}

		internal static void Register(GameObject go)
		{
			if (assetDepth > 0) { go.asset = true; return; }
			objects.Add(go);
			if (buildDepth > 0) building.Add(go);
		}

		internal static void ComponentAdded(Component c)
		{
			var go = c.gameObject;
			if (go.asset || buildDepth > 0 || !go.activeInHierarchy) return;
			Wake(c);
		}

		internal static void Instantiated(GameObject go)
		{
			if (!go.asset && buildDepth == 0 && go.activeInHierarchy) ActivationChanged(go, true);
		}

		static void Wake(Component c)
		{
			if (!c.awoken)
			{
				c.awoken = true;
				Send(c, "Awake");
			}
			var b = c as Behaviour;
			if (b != null && b.enabled && !b.enableSent && !c.destroyed && c.gameObject.activeInHierarchy) SendEnable(b, true);
		}

		internal static void SendEnable(Behaviour b, bool enable)
		{
			if (b.enableSent == enable) return;
			b.enableSent = enable;
			Send(b, enable ? "OnEnable" : "OnDisable");
		}

		/// <summary>Sends Awake/OnEnable or OnDisable through a tree whose active state just changed.</summary>
		internal static void ActivationChanged(GameObject go, bool active)
		{
			if (go.asset || go.destroyed || buildDepth > 0) return;
			if (active && !go.activeInHierarchy) return;
			foreach (var c in go.components.ToArray())
			{
				if (active) Wake(c);
				else if (c is Behaviour b && b.enableSent) SendEnable(b, false);
			}
			if (!active) coroutines.RemoveAll(c => c.owner.gameObject == go);
			foreach (Transform child in go.transform)
				if (child.gameObject.activeSelf) ActivationChanged(child.gameObject, active);
		}

		internal static void ScheduleDestroy(Object obj, float delay)
		{
			if (!inFrame && delay <= 0f && !(obj is GameObject) && !(obj is Component)) { MarkDestroyed(obj); return; }
			doomed.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			var go = obj as GameObject;
			var component = obj as Component;
			if (component is Transform) return;
			if (go == null && component == null) { MarkDestroyed(obj); return; }
			var parts = go != null ? go.GetComponentsInChildren<Component>(true) : new[] { component };
			foreach (var c in parts)
				if (c is Behaviour b && b.enableSent) SendEnable(b, false);
			foreach (var c in parts)
				if (c.awoken && !(c is Transform)) Send(c, "OnDestroy");
			if (go != null)
			{
				go.transform.Detach();
				MarkDestroyed(go);
			}
			else
			{
				component.gameObject.components.Remove(component);
				component.destroyed = true;
			}
		}

		static void MarkDestroyed(Object obj)
		{
			obj.destroyed = true;
			if (!(obj is GameObject go)) return;
			objects.Remove(go);
			foreach (var c in go.components) c.destroyed = true;
			foreach (Transform child in go.transform) MarkDestroyed(child.gameObject);
		}

		/// <summary>Calls a script method by name as Unity's messages do; false when the script has none.</summary>
		internal static bool Send(Component target, string name, object arg = null, bool hasArg = false)
		{
			var method = Find(target.GetType(), name, hasArg ? arg : null);
			if (method == null) return false;
			try
			{
				var result = method.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { arg });
				if (result is IEnumerator routine && target is MonoBehaviour mb) mb.StartCoroutine(routine);
			}
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
			return true;
		}

		static MethodInfo Find(Type type, string name, object arg)
		{
			string key = type.FullName + "." + name + "/" + (arg == null ? "" : arg.GetType().FullName);
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (var t = type; t != null && found == null; t = t.BaseType)
				found = t.GetMethods(AnyInstance | BindingFlags.DeclaredOnly).Where(m => m.Name == name)
					.Where(m => m.GetParameters().Length == 0 || (m.GetParameters().Length == 1 && (arg == null || m.GetParameters()[0].ParameterType.IsInstanceOfType(arg))))
					.OrderByDescending(m => arg == null ? -m.GetParameters().Length : m.GetParameters().Length).FirstOrDefault();
			return methods[key] = found;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var c = new Coroutine { owner = owner, routine = routine };
			Advance(c);
			if (!c.done) coroutines.Add(c);
			return c;
		}

		internal static void StopCoroutines(MonoBehaviour owner) { coroutines.RemoveAll(c => c.owner == owner); }

		static void Resume(Coroutine c)
		{
			if (c.done || !coroutines.Contains(c)) return;
			if (c.owner.destroyed) { coroutines.Remove(c); return; }
			if (c.frame >= Time.frameCount) return;
			var wait = c.waitingOn;
			if (wait is WaitForSeconds w && Time.time < c.resumeAt) return;
			if (wait is Coroutine inner && !inner.done) return;
			if (wait is WWW www && !www.isDone) return;
			Advance(c);
			if (c.done) coroutines.Remove(c);
		}

		static void Advance(Coroutine c)
		{
			while (true)
			{
				bool more;
				try { more = c.routine.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); more = false; }
				if (!more) { c.done = true; return; }
				object y = c.routine.Current;
				if (y is IEnumerator nested) y = c.owner.StartCoroutine(nested);
				if (y is Coroutine inner && inner.done) continue;
				if (y is WWW www && www.isDone) continue;
				c.waitingOn = y;
				c.frame = Time.frameCount;
				if (y is WaitForSeconds w) c.resumeAt = Time.time + w.seconds;
				return;
			}
		}
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal object waitingOn;
		internal float resumeAt;
		internal int frame;
		internal bool done;
	}

	public static class Time
	{
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		/// <summary>
		/// Kept only for scripts to read and set, since Step never uses it.
		/// </summary>
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float timeScale { get; set; } = 1f;
		public static float realtimeSinceStartup { get; private set; }
		public static int frameCount { get; private set; }
		public static int renderedFrameCount { get { return frameCount; } }

		/// <summary>
		/// Time moves only by the seconds passed to Engine.Step, so realtimeSinceStartup is
		/// simulated and not a wall clock as in Unity. For example, Step(0.5f) with timeScale 2
		/// adds 1 to time and 0.5 to realtimeSinceStartup.
		/// </summary>
		internal static void Advance(float seconds)
		{
			frameCount++;
			unscaledDeltaTime = seconds;
			deltaTime = seconds * timeScale;
			time += deltaTime;
			realtimeSinceStartup += seconds;
		}

		internal static void Reset()
		{
			time = deltaTime = unscaledDeltaTime = realtimeSinceStartup = 0f;
			frameCount = 0;
			timeScale = 1f;
		}
	}
}
