// The start: does the Unity player's part for the game's scripts — builds the scenes, runs the frames and
// turns typed commands into clicks, taps, keys, tilt and the physics' events, printing the screen after each.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using ObreDor;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Player
{
	/// <summary>
	/// One simulated step lasts a thirtieth of a second, and every duration in a command is turned
	/// into steps by rounding up: wait 1 runs 30 steps, and wait 0.05 runs 2, since 0.05 × 30 =
	/// 1.5.
	/// </summary>
	const float Frame = 1f / 30f;

	/// <summary>
	/// This is the text printed by help; each command it lists has a case in Execute, so a new
	/// command needs an entry in both places.
	/// </summary>
	const string Help = @"commands:
  click NAME [ARG]   an NGUI click on the object NAME (a name or the end of its path), or
                     NAME.Method [ARG] for the method an NGUI button calls (e.g. click Scroll.MoveNext true)
  tap NAME [SECONDS] a finger down, tap and up on NAME, the finger held for SECONDS
  key KEY [SECONDS]  hold a key (Escape, LeftArrow, RightArrow, Space, F, G) for a frame or SECONDS
  tilt X             tilt the device sideways (-1..1)
  drive SPEED        the car's speed along the road (the physics' part)
  hit LAYER [hard]   the car hits something on LAYER (MobLayer, RoadBorder, PhysPropses); hard bounces it back
  scrape [SECONDS]   the car scrapes along the road border
  pass               a traffic car leaves the car's near-miss trigger
  wait SECONDS       let the game run
  drag DX DY         a finger drags DX, DY pixels across the screen (the garage camera turns)
  pinch DELTA        two fingers pinch apart (DELTA > 0, zooms in) or together (DELTA < 0)
  press TEXT         taps the on-screen GUI button [TEXT]
  show | help | quit";

	static void Main()
	{
		// The bundle id is set before any scene loads, and Scenes.Kept puts the same
		// CurrentBundle.id into the one Configuration it gives the Configurator.
		Application.bundleIdentifier = CurrentBundle.id;
		Application.version = CurrentBundle.version;
		// Every log message the game writes is echoed with its type in brackets, e.g. "  [Warning]
		// text", so it appears between the screen prints.
		Application.logMessageReceived += (message, stack, type) => Console.WriteLine("  [" + type + "] " + message);
		Scenes.Register();
		// Scenes.Register must have run before this first load, so that the menu's builder is
		// known.
		Application.LoadLevel(Constants.Scenes.MENU);
		// Three steps let the newly built menu run before its first screen is printed.
		Run(3);
		Show();
		bool quit = false;
		// The quitting event sets this flag, so a command that quits the game ends the loop after
		// that command; the loop also stops at the end of input or on a line reading quit.
		Application.quitting += () => quit = true;
		string line;
		while (!quit && (line = Console.ReadLine()) != null && line.Trim() != "quit")
		{
			try
			{
				if (Execute(line)) Show();
			}
			catch (Exception e)
			{
				// A failing command prints only its message and the loop goes on; an exception
				// thrown inside a method called by reflection, as in Click, arrives wrapped in a
				// TargetInvocationException, so the inner one's message is shown instead.
				Console.WriteLine("  " + (e is TargetInvocationException ? e.InnerException : e).Message);
			}
		}
	}

	/// <summary>Runs one command; true when the screen changed.</summary>
	public static bool Execute(string line)
	{
		// Empty entries are dropped, so extra spaces do no harm: "click   Play" gives ["click",
		// "Play"]. Arg stays null when only the command word is typed.
		string[] w = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return false;
		string arg = w.Length > 1 ? w[1] : null;
		switch (w[0])
		{
			case "help": Console.WriteLine(Help); return false;
			case "show": return true;
			case "click": Click(arg, w.Length > 2 ? w[2] : null); break;
			case "tap": Tap(Find(arg), w.Length > 2 ? Number(w[2]) : 0f); break;
			// The key name is parsed ignoring case, so key escape and key Escape both hold
			// KeyCode.Escape; an unknown name throws, and Main prints the message.
			case "key": Key((KeyCode)Enum.Parse(typeof(KeyCode), arg, true), w.Length > 2 ? Number(w[2]) : 0f); break;
			// Only the sideways axis is set, and it keeps that value until the next tilt.
			case "tilt": Input.acceleration = new Vector3(Number(arg), 0f, 0f); break;
			// The velocity points along the car's facing direction, so a negative speed drives it
			// backwards; Car throws outside the race scene.
			case "drive": Car().rigidbody.velocity = Car().transform.forward * Number(arg); break;
			case "hit": Hit(arg, w.Length > 2 && w[2] == "hard"); break;
			case "scrape": Scrape(arg == null ? 1f : Number(arg)); break;
			case "pass": Car().SendMessage("OnTriggerExit", Mob().collider, SendMessageOptions.DontRequireReceiver); break;
			// Wait returns right after its frames, without the two settle frames and the animation
			// wait that the other commands get.
			case "wait": Run((int)Math.Ceiling(Number(arg) / Frame)); return true;
			case "drag": Drag(new Vector2(Number(arg), Number(w[2]))); break;
			case "pinch": Pinch(Number(arg)); break;
			// Press takes the rest of the line instead of w[1], so spaces in the button text are
			// kept: "press Play Again" is trimmed, Substring(5) drops the word press, and the
			// final Trim leaves "Play Again".
			case "press": Press(line.Trim().Substring(5).Trim()); break;
			default: Console.WriteLine("  unknown command; type help"); return false;
		}
		// Two frames let the command's handlers run; the loop below then allows up to 300 more
		// frames (ten seconds at Frame) while Animating holds.
		Run(2);
		// A user waits for a window to finish showing or hiding.
		for (int i = 0; i < 300 && Animating(); i++) Run(1);
		return true;
	}

	/// <summary>
	/// The Tweener keeps its running tweens in a private field named tweens; the field is looked up
	/// once here and read by reflection as an ICollection in Animating.
	/// </summary>
	static readonly FieldInfo tweens = typeof(ME.Tweener).GetField("tweens", BindingFlags.Instance | BindingFlags.NonPublic);

	/// <summary>A window tween runs, or a hidden window is not gone yet.</summary>
	static bool Animating()
	{
		// This is true while any Tweener's collection has entries, or while more Window objects
		// exist than GetCountCreated reports. For example, three Window objects against two
		// counted means one hidden window is still present.
		return Object.FindObjectsOfType(typeof(ME.Tweener)).Any(t => ((System.Collections.ICollection)tweens.GetValue(t)).Count > 0)
			|| Object.FindObjectsOfType(typeof(Window)).Length > Windows.GetCountCreated();
	}

	/// <summary>
	/// The invariant culture makes "0.5" parse the same on every system locale; "0,5" throws a
	/// FormatException, as does a missing argument, and Main prints either one.
	/// </summary>
	static float Number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }

	public static void Run(int frames)
	{
		// Each step advances the engine by exactly Frame, so game time depends only on how many
		// steps run.
		for (int i = 0; i < frames; i++) Engine.Step(Frame);
	}

	/// <summary>
	/// The path is built by recursion from the root down, e.g. "Menu/Player/Name" for the label
	/// that Scenes.StartMenu makes.
	/// </summary>
	static string PathOf(Transform t) { return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name; }

	/// <summary>An object on screen by name or path end; the top window's objects come first, a window whose UICamera is off gets nothing.</summary>
	public static GameObject Find(string name)
	{
		// A name matches a whole path or the whole last part of one. "Name" and "Player/Name" both
		// find Menu/Player/Name, but "ame" finds nothing, because the end must follow a slash.
		var found = Object.FindObjectsOfType(typeof(Transform)).Cast<Transform>()
			.Where(t => PathOf(t) == name || PathOf(t).EndsWith("/" + name))
			.Where(t => t.root.GetComponent<Window>() == null || t.root.GetComponent<Window>().uiCamera == null || t.root.GetComponent<Window>().uiCamera.enabled)
			.Where(t => !Covered(t)).ToList();
		if (found.Count == 0) throw new ArgumentException("nothing named " + name + " is on screen");
		Window top = Windows.GetLastWindow();
		// Among the matches, the top window's object wins, then any object inside some window,
		// then the first match. In the menu, "Gold" matches both Menu/Gold and Menu/Player/Gold,
		// neither under a window, so "Player/Gold" is the way to pick the second.
		return (found.FirstOrDefault(t => top != null && t.root == top.transform) ?? found.FirstOrDefault(t => t.root.GetComponent<Window>() != null) ?? found[0]).gameObject;
	}

	/// <summary>A shown panel with a collider stands in front of the UI it belongs to: what lies behind it (a larger z) gets no click, as NGUI's raycast.</summary>
	static bool Covered(Transform t)
	{
		// An object is covered when a UIPanel with a collider shares its root and has a strictly
		// smaller z. In the garage, the category buttons at z 1 are covered by BuyPanel at z 0
		// whenever that panel is found, while objects at z 0 are not.
		return Object.FindObjectsOfType(typeof(UIPanel)).Cast<UIPanel>()
			.Any(panel => panel.collider != null && panel.transform.root == t.root && t.position.z > panel.transform.position.z);
	}

	static void Click(string name, string argument)
	{
		// The last dot splits the object from the method, so "Scroll.MoveNext" calls MoveNext on
		// the object Scroll; with no dot, the object gets NGUI's OnClick through UICamera.Notify.
		int dot = name.LastIndexOf('.');
		if (dot < 0)
		{
			UICamera.Notify(Find(name), "OnClick", null);
			return;
		}
		string methodName = name.Substring(dot + 1);
		foreach (var component in Find(name.Substring(0, dot)).GetComponents<MonoBehaviour>())
		{
			// The first MonoBehaviour on the object that has a public instance method of that name
			// is called, and later components are not tried.
			MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public);
			if (method == null) continue;
			var parameters = method.GetParameters();
			// The argument is converted to the first parameter's type with the invariant culture,
			// e.g. "true" to bool or "2.5" to float.
			method.Invoke(component, parameters.Length == 0 ? null : new[] { Convert.ChangeType(argument, parameters[0].ParameterType, CultureInfo.InvariantCulture) });
			return;
		}
		throw new ArgumentException("no " + methodName + " on " + name);
	}

	static void Tap(GameObject go, float seconds)
	{
		// The events go down, hold, tap, up; with seconds 0, no frame runs between the down and
		// the up, and every TB component of each kind on the object raises its event.
		foreach (var down in go.GetComponents<TBFingerDown>()) down.RaiseFingerDown();
		if (seconds > 0f) Run((int)Math.Ceiling(seconds / Frame));
		foreach (var tap in go.GetComponents<TBTap>()) tap.RaiseTap();
		foreach (var up in go.GetComponents<TBFingerUp>()) up.RaiseFingerUp();
	}

	static void Key(KeyCode key, float seconds)
	{
		Input.SetKey(key, true);
		// The key is held for at least one frame: key Space holds it one frame, and key Space 0.5
		// holds it 15.
		Run(Math.Max(1, (int)Math.Ceiling(seconds / Frame)));
		Input.SetKey(key, false);
	}

	static Vector2 Middle { get { return new Vector2(UnityEngine.Screen.width / 2f, UnityEngine.Screen.height / 2f); } }

	/// <summary>One finger down, moved by delta over ten frames through the middle of the screen, then lifted.</summary>
	static void Drag(Vector2 delta)
	{
		// The finger starts half the delta before the middle and moves a tenth of it per frame. On
		// an 800×600 screen, drag 100 0 starts at (350, 300) and ends at (450, 300) after ten
		// moves of 10 pixels.
		Vector2 at = Middle - delta / 2f, step = delta / 10f;
		Input.SetTouches(new Touch { position = at, phase = TouchPhase.Began });
		Run(1);
		for (int i = 0; i < 10; i++)
		{
			at += step;
			Input.SetTouches(new Touch { position = at, deltaPosition = step, phase = TouchPhase.Moved });
			Run(1);
		}
		Input.SetTouches(new Touch { position = at, phase = TouchPhase.Ended });
		Run(1);
		// Clearing the touches stops the ended finger from being seen in the frames that Execute
		// runs next.
		Input.SetTouches();
	}

	/// <summary>Two fingers 200 pixels apart that end delta pixels farther apart.</summary>
	static void Pinch(float delta)
	{
		// The fingers start 100 pixels on either side of the middle. Pinch 50 moves each one out
		// by 25, so they end 250 apart; pinch -50 ends them 150 apart.
		var half = new Vector2(100f, 0f);
		FingerGestures.RaisePinchBegin(Middle - half, Middle + half);
		Run(1);
		half.x += delta / 2f;
		// No frame runs after the pinch end here; Execute's two settle frames follow it.
		FingerGestures.RaisePinchEnd(Middle - half, Middle + half);
	}

	static void Press(string text)
	{
		// An unknown text fails with a message naming it, before anything is pressed.
		if (!GUILayout.buttons.Contains(text)) throw new ArgumentException("no button [" + text + "] is on screen");
		GUILayout.Press(text);
	}

	static PlayerControl Car()
	{
		// Scenes adds a PlayerControl only in CityDay, so the car commands throw this in the menu,
		// the garage and the map.
		if (PlayerControl.instance == null) throw new InvalidOperationException("no race car in this scene");
		return PlayerControl.instance;
	}

	static MobCar Mob()
	{
		Vector3 at = Car().transform.position;
		// The MobCar nearest by squared distance wins. With the car at its start (2, 0, 0), Mob1
		// at (2, 0, 40) is 40 away and Mob2 at (-2, 0, 80) about 80.1, so pass and hit MobLayer
		// use Mob1.
		var mob = Object.FindObjectsOfType(typeof(MobCar)).Cast<MobCar>().OrderBy(m => (m.transform.position - at).sqrMagnitude).FirstOrDefault();
		if (mob == null) throw new InvalidOperationException("no traffic car near");
		return mob;
	}

	static Collision Contact(GameObject other, Transform from)
	{
		// The built collision has one contact point two units ahead of from along its forward
		// axis, with a normal facing back at it. Its relative velocity is from's own rigidbody
		// velocity, or zero when from has none.
		return new Collision
		{
			gameObject = other,
			relativeVelocity = from.rigidbody != null ? from.rigidbody.velocity : Vector3.zero,
			contacts = new[] { new ContactPoint { point = from.position + from.forward * 2f, normal = -from.forward, thisCollider = from.collider } }
		};
	}

	static void Hit(string layerName, bool hard)
	{
		PlayerControl car = Car();
		// NameToLayer gives -1 for an unknown name, which becomes an error here.
		int layer = LayerMask.NameToLayer(layerName);
		if (layer < 0) throw new ArgumentException("no layer " + layerName);
		// A MobLayer hit uses the nearest traffic car; any other layer gets a bare temporary
		// object on that layer, which is destroyed after the hit.
		GameObject other = layer == LayerMask.NameToLayer("MobLayer") ? Mob().gameObject : new GameObject(layerName) { layer = layer };
		// The bounce comes before the collision is built, so the reported relative velocity is
		// already reversed: 20 forward becomes 6 backward.
		if (hard) car.rigidbody.velocity = -car.rigidbody.velocity * 0.3f;
		Collision collision = Contact(other, car.transform);
		car.SendMessage("OnCollisionEnter", collision, SendMessageOptions.DontRequireReceiver);
		// The other side gets its own collision, seen from its own transform; a temporary object
		// has no rigidbody, so its relative velocity is zero.
		other.SendMessage("OnCollisionEnter", Contact(car.gameObject, other.transform), SendMessageOptions.DontRequireReceiver);
		Run(1);
		// Only the car gets OnCollisionExit, one frame after both enter messages.
		car.SendMessage("OnCollisionExit", collision, SendMessageOptions.DontRequireReceiver);
		if (other.GetComponent<MobCar>() == null) Object.Destroy(other);
	}

	static void Scrape(float seconds)
	{
		PlayerControl car = Car();
		var border = new GameObject("RoadBorder") { layer = LayerMask.NameToLayer("RoadBorder") };
		Collision collision = Contact(border, car.transform);
		car.SendMessage("OnCollisionEnter", collision, SendMessageOptions.DontRequireReceiver);
		// The same collision is sent as OnCollisionStay once per frame, at least once: scrape
		// alone gives 30 stays over one second, and scrape 0.5 gives 15.
		for (int i = 0; i < Math.Max(1, (int)Math.Ceiling(seconds / Frame)); i++)
		{
			car.SendMessage("OnCollisionStay", collision, SendMessageOptions.DontRequireReceiver);
			Run(1);
		}
		car.SendMessage("OnCollisionExit", collision, SendMessageOptions.DontRequireReceiver);
		Object.Destroy(border);
	}

	static void Show()
	{
		Console.Write(Screen());
	}

	/// <summary>The scene, visible labels and sliders, buttons, open windows, gold and the race.</summary>
	public static string Screen()
	{
		var screen = new System.Text.StringBuilder();
		// The header names the loaded scene and marks it as paused when the time scale is zero.
		screen.AppendLine("== " + Application.loadedLevelName + (Time.timeScale == 0f ? " (paused)" : ""));
		foreach (UILabel label in Object.FindObjectsOfType(typeof(UILabel)))
			if (!string.IsNullOrEmpty(label.text)) screen.AppendLine("  " + PathOf(label.transform) + ": " + label.text);
		foreach (GUIText text in Object.FindObjectsOfType(typeof(GUIText)))
			if (text.enabled && !string.IsNullOrEmpty(text.text)) screen.AppendLine("  " + PathOf(text.transform) + ": " + text.text);
		foreach (UISlider slider in Object.FindObjectsOfType(typeof(UISlider)))
			screen.AppendLine("  " + PathOf(slider.transform) + ": " + slider.value.ToString("0.00", CultureInfo.InvariantCulture));
		// A button is any MonoBehaviour with an OnClick method, public or not, that no panel
		// covers. Each name is listed once, followed by the GUILayout buttons in brackets; press
		// takes that text without the brackets.
		var buttons = Object.FindObjectsOfType(typeof(MonoBehaviour)).Cast<MonoBehaviour>()
			.Where(b => b.GetType().GetMethod("OnClick", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) != null && !Covered(b.transform))
			.Select(b => b.name).Distinct().Concat(GUILayout.buttons.Select(text => "[" + text + "]"));
		screen.AppendLine("  buttons: " + string.Join(", ", buttons));
		// Windows are listed in creation-index order, joined with " > "; enabled Blur or
		// GrayscaleEffect components are added as what lies behind them.
		var windows = Enumerable.Range(0, Windows.GetCountCreated()).Select(i => Windows.GetWindow(i).GetWindowType().ToString());
		var effects = Object.FindObjectsOfType(typeof(Blur)).Concat(Object.FindObjectsOfType(typeof(GrayscaleEffect))).Cast<Behaviour>().Where(e => e.enabled).Select(e => e.GetType().Name).Distinct();
		screen.AppendLine("  windows: " + (Windows.GetCountCreated() == 0 ? "none" : string.Join(" > ", windows)) + (effects.Any() ? " (behind: " + string.Join(", ", effects) + ")" : ""));
		// The camera line appears only where the main camera has a cameraOrbitGarage, which Scenes
		// adds in the garage.
		var orbit = Camera.main == null ? null : Camera.main.GetComponent<cameraOrbitGarage>();
		if (orbit != null)
			screen.AppendLine(string.Format(CultureInfo.InvariantCulture, "  camera: distance {0:0.0}, field of view {1:0.0}, yaw {2:0}, pitch {3:0}",
				orbit.distance, Camera.main.fieldOfView, orbit.transform.eulerAngles.y, orbit.transform.eulerAngles.x));
		screen.AppendLine("  gold: " + DataModel.PlayerInfo.Gold);
		Race race = DataModel.RaceManager.CurrentRace;
		// The race line appears only while the race manager has a current race.
		if (race != null)
			screen.AppendLine(string.Format(CultureInfo.InvariantCulture, "  race: {0}, distance {1:0.0}, points {2:0}, fuel {3:0.0}/{4:0}, health {5:0.0}/{6:0}, gold {7}",
				race.Status, (float)race.Distance, (float)race.PointsWithBonus, race.Fuel, race.StartingFuel, race.Health, race.StartingHealth, (int)race.Gold));
		return screen.ToString();
	}
}
