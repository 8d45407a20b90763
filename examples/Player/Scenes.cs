// The four scenes of Constants.Scenes, built in code from the game's components wired as the game uses them
// (what the Unity editor's scene files hold).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using ObreDor;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Scenes
{
	/// <summary>
	/// Each builder is tied to its Constants.Scenes name here. Player.Main calls this before its
	/// first LoadLevel, and the LoadLevelOnClick buttons in the built scenes use the same
	/// constants.
	/// </summary>
	public static void Register()
	{
		Engine.RegisterScene(Constants.Scenes.MENU, StartMenu);
		Engine.RegisterScene(Constants.Scenes.CAR_SHOP, CarShop);
		Engine.RegisterScene(Constants.Scenes.MAP_MENU, MapMenu);
		Engine.RegisterScene(Constants.Scenes.CITY_DAY, CityDay);
	}

	static GameObject Obj(string name, GameObject parent = null, bool active = true)
	{
		// The parent is set before the object is deactivated; Achievement, BuyPanel and Info are
		// the objects made inactive through this.
		var go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		if (!active) go.SetActive(false);
		return go;
	}

	/// <summary>
	/// Makes a new object of that name, under the parent if one is given, holding just the one
	/// component.
	/// </summary>
	static T Add<T>(string name, GameObject parent = null) where T : Component { return Obj(name, parent).AddComponent<T>(); }

	static UILabel Label(string name, GameObject parent, string text = "")
	{
		var label = Add<UILabel>(name, parent);
		label.text = text;
		return label;
	}

	/// <summary>Sets a private [SerializeField] field, as the scene file does.</summary>
	static void Set(object target, string field, object value)
	{
		// The field is looked up by name on the object's runtime type, public or not; a misspelled
		// name gives a null FieldInfo and a NullReferenceException while the scene is built.
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
	}

	static Camera MainCamera(string name = "MainCamera")
	{
		// Camera.main looks for the MainCamera tag, and Player.Screen uses it for the garage
		// camera line; extra cameras made with this helper are set back to Untagged.
		var camera = Add<Camera>(name);
		camera.tag = "MainCamera";
		return camera;
	}

	static GameObject Button<T>(string name, GameObject parent, Action<T> setup = null) where T : Component
	{
		// The setup action runs on the new component, and the object itself is returned rather
		// than the component, so callers can add more components to it, as the Bonus and Restore
		// buttons do.
		var go = Obj(name, parent);
		var component = go.AddComponent<T>();
		if (setup != null) setup(component);
		return go;
	}

	static void Money(GameObject parent)
	{
		// Gives one Gold label watched by a MoneyObserver that points at it; the menu, the garage
		// and the map each call this.
		var gold = Label("Gold", parent);
		gold.gameObject.AddComponent<MoneyObserver>().goldLabel = gold;
	}

	static Material Paint(float r, float g, float b)
	{
		return new Material { color = new Color(r, g, b) };
	}

	/// <summary>The objects kept across scenes, made by the first load of the menu.</summary>
	static void Kept()
	{
		// The Game object carries DontDestroy and the game-wide components, and StartMenu builds
		// it only when no GameSingleton exists yet.
		var game = Obj("Game");
		game.AddComponent<DontDestroy>();
		game.AddComponent<GameSingleton>();
		game.AddComponent<GameSystem>();
		// The one configuration carries the id that Player.Main gives
		// Application.bundleIdentifier, with a single Android platform entry.
		game.AddComponent<Configurator>().configurations = new List<Configuration>
		{
			new Configuration
			{
				bundleID = CurrentBundle.id,
				name = "Program",
				platformConfigs = new List<PlatformConfiguration> { new PlatformConfiguration { platform = RuntimePlatform.Android } }
			}
		};
		var windows = game.AddComponent<Windows>();
		windows.tweener = game.AddComponent<ME.Tweener>();
		windows.windowAnimations = new[] { Resources.Load<WindowAnimation>("WindowAnimations/Blur"), Resources.Load<WindowAnimation>("WindowAnimations/Grayscale") };
		// There is one resource path per WindowType, in Enum.GetValues order; WindowType.RateUs,
		// for example, gives "Windows/RateUs".
		windows.typesStrings = Enum.GetValues(typeof(WindowType)).Cast<WindowType>().Select(t => "Windows/" + t).ToArray();
		game.AddComponent<MoneyManager>();
		game.AddComponent<GUIWaiter>();
		game.AddComponent<RateMeController>();
		game.AddComponent<LanguageSelection>();
		game.AddComponent<PlayerSettingsInitializer>();
		game.AddComponent<PlatformInitializer>();
		game.AddComponent<LocalPushManager>();
		game.AddComponent<LBVfxSpawnPool>();
		// The achievement popup child starts inactive and holds the Showable and both labels,
		// while the AchievementWindow itself sits on Game.
		var achievement = Obj("Achievement", game, false);
		var achievements = game.AddComponent<AchievementWindow>();
		achievements.achievementShowable = achievement.AddComponent<Showable>();
		achievements.titleLabel = Label("Title", achievement);
		achievements.descriptionLabel = Label("Description", achievement);
	}

	static void StartMenu()
	{
		// Loading MENU again, as the map's Back button does, finds the GameSingleton and skips
		// Kept, so the kept objects are built only once.
		if (Object.FindObjectOfType<GameSingleton>() == null) Kept();
		MainCamera();
		var ui = Obj("Menu");
		Money(ui);
		var player = Add<PlayerView>("Player", ui);
		// The four player labels are children of Player, so Find reaches them as Player/Name,
		// Player/Level, Player/Gold and Player/Cars.
		player.nameLabel = Label("Name", player.gameObject);
		player.levelLabel = Label("Level", player.gameObject);
		player.goldLabel = Label("Gold", player.gameObject);
		player.carsLabel = Label("Cars", player.gameObject);
		var tip = Label("Tip", ui);
		tip.gameObject.AddComponent<TipsManager>().label = tip;
		Label("Version", ui).gameObject.AddComponent<VersionLabel>();
		// Play starts the race in CITY_DAY, the one scene whose builder adds the car.
		Button<StartRaceButton>("Play", ui, b => b.scene = Constants.Scenes.CITY_DAY);
		var garage = Button<LoadLevelOnClick>("Garage", ui, b => b.levelName = Constants.Scenes.CAR_SHOP);
		// The Garage button carries its update check, with its New child as the icon.
		garage.AddComponent<CheckGarageUpdates>().icon = Obj("New", garage);
		Button<LoadLevelOnClick>("Map", ui, b => b.levelName = Constants.Scenes.MAP_MENU);
		Button<ShowWindowOnClick>("Shop", ui, b => b.windowType = WindowType.GoldstoreWindow);
		Button<ShowWindowOnClick>("MoreGames", ui, b => b.windowType = WindowType.MoreGamesWindow);
		Button<ShowWindowOnClick>("Rate", ui, b => b.windowType = WindowType.RateUs);
		Button<ShowWindowOnClick>("SignIn", ui, b => b.windowType = WindowType.LoginToSocialWindow);
		Button<SocialLoginButton>("Login", ui, b => b.hideIfLogined = true);
		Button<SocialOpenAchievements>("Achievements", ui);
		Button<SocialOpenLeaderboards>("Leaderboards", ui);
		Button<SendMailButton>("Mail", ui);
		Button<OpenLinkPlatform>("Community", ui);
		Button<OpenUrlOnClick>("Site", ui, b => b.urlString = "http://community.example/");
		Button<ButtonFreeStuff>("FreeStuff", ui);
		// The Bonus object carries both a BonusForOpenLink keyed on a player-prefs entry and an
		// OpenUrlOnClick.
		Button<BonusForOpenLink>("Bonus", ui, b => b.playerPrefsKey = "bonus_link").AddComponent<OpenUrlOnClick>().urlString = "http://community.example/bonus";
		Button<PaydDisabeleObject>("NoAds", ui);
		// Restore is paired with a PlatformEnabler for Android, the same platform as the kept
		// configuration.
		Button<RestorePurchasesOnClick>("Restore", ui).AddComponent<PlatformEnabler>().platform = RuntimePlatform.Android;
		var offer = Obj("CrossOffer", ui);
		var offerView = offer.AddComponent<CrossOfferView>();
		offerView.caption = Label("Caption", offer);
		offerView.description = Label("Description", offer);
		offerView.icon = Add<UITexture>("Icon", offer);
		offer.AddComponent<CrossOfferOneInitializer>().offerView = offerView;
		// Scores, Back and Udid are roots of their own, outside Menu.
		Obj("Scores").AddComponent<HighScoresBestSenders>();
		Obj("Back").AddComponent<MainMenuBackButton>();
		Obj("Udid").AddComponent<Cshp_Demo_OpenUDID>();
		Settings(ui);
		MenuTraffic();
		var sign = Obj("Sign");
		sign.AddComponent<Billboard>().lookAt = true;
		Add<rotate>("Wheel", sign).axis = new Vector3(0f, 0f, 90f);
		Add<RotateSimple>("Logo", sign).axis = new Vector3(0f, 45f, 0f);
		Add<RotateSteps>("Spinner", sign).axis = Vector3.forward;
	}

	static void Settings(GameObject ui)
	{
		var settings = Obj("Settings", ui);
		var music = settings.AddComponent<MusicOptions>();
		music.musicSlider = Add<UISlider>("Music", settings);
		music.soundSlider = Add<UISlider>("Sound", settings);
		// Each control button keeps its own UITexture in me and the other two buttons' textures in
		// others; the KEYS button, for example, gets the GYRO and WHEEL textures. ToArray is
		// needed because enumerating the lazy Select again would build a fresh set of buttons.
		var controls = new[] { Constants.ControllType.GYRO, Constants.ControllType.KEYS, Constants.ControllType.WHEEL }.Select(type =>
		{
			var button = Add<SetControllOnClick>("Control" + type, settings);
			button.type = type;
			button.me = button.gameObject.AddComponent<UITexture>();
			return button;
		}).ToArray();
		foreach (var control in controls) control.others = controls.Where(c => c != control).Select(c => c.me).ToArray();
		// The two camera buttons are linked the same way, each holding only the other's texture.
		var cameras = new[] { Constants.CameraType.NEAR, Constants.CameraType.FAR }.Select(type =>
		{
			var button = Add<SetCameraOnClick>("Camera" + type, settings);
			button.type = type;
			button.me = button.gameObject.AddComponent<UITexture>();
			return button;
		}).ToArray();
		foreach (var camera in cameras) camera.others = cameras.Where(c => c != camera).Select(c => c.me).ToArray();
	}

	/// <summary>The traffic passing behind the menu: two lanes, a pool of cars and its generator.</summary>
	static void MenuTraffic()
	{
		var road = Obj("Road");
		var lanes = road.AddComponent<RoadTileLoader>();
		// The two lanes lie at x 2 and -2; tracksSpeed pairs with splineTracks by index, so the
		// right lane gets 15 and the left gets -15.
		lanes.splineTracks = new List<BezierSplineComponent> { Lane("Right", road, 2f), Lane("Left", road, -2f) };
		lanes.tracksSpeed = new List<float> { 15f, -15f };
		// The traffic car is built through Engine.Asset, and only its transform goes into the
		// Traffic pool's prefab list.
		var mob = Engine.Asset(() =>
		{
			var car = new GameObject("TrafficCar");
			car.AddComponent<MeshRenderer>();
			var fake = car.AddComponent<FakeMobCar>();
			fake.visuals = Visuals(car);
			return car;
		});
		var pool = road.AddComponent<SpawnPool>();
		pool.poolName = "Traffic";
		pool.prefabList = new List<Transform> { mob.transform };
		road.AddComponent<MenuTrafficGenerator>();
		road.AddComponent<GamePlayManager>().environment = GamePlayManager.EnvironmentSitation.SUN;
	}

	static BezierSplineComponent Lane(string name, GameObject road, float x)
	{
		var lane = Add<BezierSplineComponent>(name, road);
		// Four points 200 apart along z at a fixed x, from -200 to 400, so all control points lie
		// on one straight line.
		lane.points = new List<Vector3> { new Vector3(x, 0f, -200f), new Vector3(x, 0f, 0f), new Vector3(x, 0f, 200f), new Vector3(x, 0f, 400f) };
		return lane;
	}

	static mobCarVisuals Visuals(GameObject car)
	{
		var visuals = car.AddComponent<mobCarVisuals>();
		// Each car gets one front flare and one back flare, plus empty reflection arrays rather
		// than null ones.
		visuals.frontFlares = new[] { Obj("FrontFlare", car) };
		visuals.backFlares = new[] { Obj("BackFlare", car) };
		visuals.frontFlaresReflections = new GameObject[0];
		visuals.backFlaresReflections = new GameObject[0];
		visuals.lightBeam = Obj("LightBeam", car);
		visuals.reflectionLOD = Obj("Reflection", car);
		return visuals;
	}

	static void CarShop()
	{
		var camera = MainCamera();
		var ui = Obj("Garage");
		Money(ui);
		var cars = Obj("CarsRoot");
		var podium = Obj("Podium");
		var orbit = camera.gameObject.AddComponent<cameraOrbitGarage>();
		orbit.target = cars.transform;
		orbit.podiumCircle = podium;
		// The main camera orbits CarsRoot from (0, 3, -10), and Player.Screen reads this orbit's
		// distance and angles.
		camera.transform.position = new Vector3(0f, 3f, -10f);
		var garage = Obj("GarageCar");
		var controller = garage.AddComponent<GarageCarController>();
		controller.carsRoot = cars.transform;
		garage.AddComponent<MaterialManager>();

		var scroll = Obj("Scroll", ui);
		var grid = Obj("Grid", scroll);
		var loader = scroll.AddComponent<ScrollViewLoader>();
		// The loader's scrollView field is set by name, like the other Set calls.
		Set(loader, "scrollView", scroll.AddComponent<UIScrollView>());
		grid.AddComponent<UIGrid>();
		// The grid gets both a UIGrid and a UICenterOnChild, and the latter is stored as the
		// loader's gridRoot.
		loader.gridRoot = grid.AddComponent<UICenterOnChild>();
		loader.garageCarController = controller;
		loader.centerObject = Obj("Center", scroll);
		// Each scroll cell is an Item with an Icon texture, a Text label and a Bought marker,
		// built through Engine.Asset as the loader's prefab.
		loader.prefab = Engine.Asset(() =>
		{
			var cell = new GameObject("Item").AddComponent<ScrollItemView>();
			cell.texture = Add<UITexture>("Icon", cell.gameObject);
			cell.text = Label("Text", cell.gameObject);
			cell.boughtIcon = Obj("Bought", cell.gameObject);
			return cell;
		});

		// The buy panel starts inactive; its UIPanel and Collider are what Player.Covered looks
		// for, and its TestShow is handed to every category button and to Back.
		var panel = Obj("BuyPanel", ui, false);
		panel.AddComponent<UIPanel>();
		panel.AddComponent<Collider>();
		var show = panel.AddComponent<TestShow>();
		var buy = Obj("Buy", ui).AddComponent<BuyButton>();
		buy.scrollView = loader;
		buy.labelTitle = Label("Title", panel);
		buy.priceLabel = Label("Price", panel);
		// Three name and value label pairs, Property1/Value1 to Property3/Value3, all under the
		// panel.
		buy.parameterLabels = Enumerable.Range(1, 3).Select(i => new ItemPropertyView { name = Label("Property" + i, panel), val = Label("Value" + i, panel) }).ToList();
		buy.installButton = Obj("Installed", buy.gameObject);
		buy.buyButton = Obj("BuyIcon", buy.gameObject);
		buy.buyButtonLabel = Obj("BuyLabel", buy.gameObject);
		buy.lockedGameObject = Obj("Locked", buy.gameObject);
		buy.root = Obj("NotInstalled", buy.gameObject).AddComponent<Showable>();

		var updates = new List<CheckCarShopUpdates>();
		// One category button per BuyableItemType value, named after it with an s added, each with
		// its own update check and New icon; the checks are collected for Back.
		foreach (BuyableItemType type in Enum.GetValues(typeof(BuyableItemType)))
		{
			var button = Button<ScrollViewLoaderClick>(type + "s", ui, b =>
			{
				b.scrollViewLoader = loader;
				b.itemType = type;
				b.showBuyable = show;
			});
			// The categories lie behind the buy panel: while it is shown, Back is the way out of it.
			button.transform.localPosition = new Vector3(0f, 0f, 1f);
			var update = button.AddComponent<CheckCarShopUpdates>();
			update.itemType = type;
			update.icon = Obj("New", button);
			updates.Add(update);
		}
		// Back holds the panel's TestShow, the loader and every category update check.
		var back = Button<ButtonHide>("Back", ui, b =>
		{
			b.testShow = show;
			b.scrollView = loader;
			b.carShopUpdates = updates.ToArray();
		});
		// The back key's backButton field is set by name to the Back object.
		Set(Obj("BackKey").AddComponent<CarShopBackButton>(), "backButton", back);

		// The three sliders, Bonus, Fuel and Health, are stored in that order as slider1 to
		// slider3.
		var sliders = Obj("Stats", ui).AddComponent<CarPropsSliderVisuals>();
		sliders.slider1 = Add<UISlider>("Bonus", sliders.gameObject);
		sliders.slider2 = Add<UISlider>("Fuel", sliders.gameObject);
		sliders.slider3 = Add<UISlider>("Health", sliders.gameObject);
		Set(Obj("TopText", ui).AddComponent<GarageTopText>(), "carLabel", Label("Car", ui));

		var top = Obj("TopPanel", ui).AddComponent<Showable>();
		var switcher = Obj("CameraSwitch").AddComponent<GUI_CameraStateSwitcher>();
		// The switcher's GUI elements are the top panel and the buy panel's TestShow, and the Zoom
		// button drives the switcher.
		switcher.GuiElements = new[] { top, show };
		Button<CamStateButton>("Zoom", ui, b => b.switcher = switcher);
		var info = Obj("Info", ui, false);
		// CarInfo lives under TopPanel; it enables Info, which was made inactive above, and
		// disables the scroll list.
		Button<changeCarFakeButton>("CarInfo", top.gameObject, b =>
		{
			b.toEnable = info;
			b.toDisable = new[] { scroll };
		});

		// The turntable and preview cameras are made with the MainCamera helper and then untagged,
		// so Camera.main stays the orbit camera.
		var turntable = MainCamera("TurntableCamera");
		turntable.tag = "Untagged";
		var view = Obj("ViewTarget", cars);
		var target = turntable.gameObject.AddComponent<ViewTargetController>();
		target.target = view.transform;
		turntable.gameObject.AddComponent<cameraOrbitGarage_360>().target = cars.transform;
		var preview = MainCamera("PreviewCamera");
		preview.tag = "Untagged";
		// The preview viewport takes the main camera as its source, bounded by TopLeft at the UI
		// origin and by BottomRight, which is moved to (2, -1, 0).
		var viewport = preview.gameObject.AddComponent<UIViewport>();
		viewport.sourceCamera = camera;
		viewport.topLeft = Obj("TopLeft", ui).transform;
		viewport.bottomRight = Obj("BottomRight", ui).transform;
		viewport.bottomRight.position = new Vector3(2f, -1f, 0f);
	}

	static void MapMenu()
	{
		MainCamera();
		var ui = Obj("Map");
		Money(ui);
		Obj("PointsModel").AddComponent<PointsModelsController>();
		var points = Obj("Points", ui).AddComponent<PointsController>();
		// Five points in a row, 3 units apart, at x 0, 3, 6, 9 and 12.
		points.points = Enumerable.Range(0, 5).Select(i => Add<PointInfoView>("Point" + i, points.gameObject)).ToList();
		for (int i = 0; i < points.points.Count; i++) points.points[i].transform.position = new Vector3(i * 3f, 0f, 0f);
		points.waveGO = Obj("Wave", ui);
		points.pathOffset = Obj("Path", ui).AddComponent<SetPathOffset>();
		// One offset per point, from 0.1 to 0.9 in steps of 0.2.
		points.pathOffset.offsets = new List<float> { 0.1f, 0.3f, 0.5f, 0.7f, 0.9f };
		points.pathOffset.material = new Material();
		Obj("Drag", ui).AddComponent<DragRoadmap>().drag = new Vector3(0.01f, 0f, 0f);
		// Back reloads MENU, where StartMenu finds the kept Game object and skips Kept.
		Button<LoadLevelOnClick>("Back", ui, b => b.levelName = Constants.Scenes.MENU);
	}

	static void CityDay()
	{
		var camera = MainCamera();
		var follow = camera.gameObject.AddComponent<CamSmoothFollow>();
		var shake = Obj("Shake", camera.gameObject);
		shake.AddComponent<Animation>();
		// The offset component gets the follow script as its subject and the animation name shake,
		// on the Shake child under the camera.
		var offset = shake.AddComponent<setAnimationOffset>();
		offset.subject = follow;
		offset.animationName = "shake";

		var car = Obj("Car");
		car.layer = LayerMask.NameToLayer("Car");
		// The player's car starts at (2, 0, 0) on the Car layer, at the same x as Mob1 ahead of
		// it.
		car.transform.position = new Vector3(2f, 0f, 0f);
		car.AddComponent<Rigidbody>();
		var body = Add<Collider>("Body", car);
		var control = car.AddComponent<CarControl>();
		// The PlayerControl gets the CarControl, and Player.Car reaches the car through
		// PlayerControl.instance.
		car.AddComponent<PlayerControl>().control = control;
		var visuals = car.AddComponent<CarVisuals>();
		visuals.MeshFL = Obj("WheelFL", car).transform;
		visuals.MeshFR = Obj("WheelFR", car).transform;
		visuals.MeshRL = Obj("WheelRL", car).transform;
		visuals.MeshRR = Obj("WheelRR", car).transform;
		visuals.sparksEffect = Add<ParticleSystem>("Sparks", car);
		visuals.sparksStayEffect = Add<ParticleSystem>("ScrapeSparks", car);
		visuals.crashEffect = Add<ParticleSystem>("Crash", car);
		car.AddComponent<ComboManager>();
		// CarCollide gets the visuals, the Body collider and an audio source; Player's hit and
		// scrape commands send their collision messages to this object.
		var collide = car.AddComponent<CarCollide>();
		collide.carvisual = visuals;
		collide.bodyCollider = body;
		collide.ScratchBodyAudio = car.AddComponent<AudioSource>();
		car.AddComponent<RollStabilizer>();
		var lights = Obj("Lights", car);
		var headlight = Obj("Headlight", lights);
		headlight.AddComponent<LensFlare>();
		headlight.AddComponent<flaresManager>().maxBrightness = 1f;
		Obj("Shadow", car).AddComponent<ShadowBob>();

		var play = Obj("GamePlay");
		var manager = play.AddComponent<GamePlayManager>();
		manager.environment = GamePlayManager.EnvironmentSitation.SUN;
		// The Lights child is the only entry in the manager's playerLights.
		manager.playerLights = new[] { lights };
		var ui = Obj("Hud");
		var revive = play.AddComponent<ReviveManager>();
		// Two revive buttons, gold and video, each with a Countdown slider and a TBFingerDown that
		// Player's tap raises.
		revive.reviveButtons = new[] { ReviveButton("ReviveGold", ui, ReviveReason.Gold), ReviveButton("ReviveVideo", ui, ReviveReason.Video) };
		var finish = Obj("Finish", ui);
		// Finish and Pause each carry a TBFingerDown, so tap Finish or tap Pause raises its
		// finger-down event.
		finish.AddComponent<FinishGameButton>().tbTap = finish.AddComponent<TBFingerDown>();
		var pause = Obj("Pause", ui);
		var pauseButton = pause.AddComponent<PauseFingerDown>();
		pauseButton.tb_down = pause.AddComponent<TBFingerDown>();
		// The back key's backButton field is set by name to the pause button.
		Set(Obj("BackKey").AddComponent<GameBackButton>(), "backButton", pauseButton);
		var lane = Obj("OpposingLane", ui);
		lane.AddComponent<RegisterOLGui>();
		Label("Time", lane).gameObject.AddComponent<RegisterOL_timeGui>();

		var input = Obj("Input");
		input.AddComponent<KeysControll>();
		input.AddComponent<AccControll>();
		var keys = Add<UserControlUI>("KeysUI", ui);
		keys.type = Constants.ControllType.KEYS;
		// The Left and Right pedals are pedalTouch components under KeysUI, listed as its
		// elements, while Brake is a pedalPress directly under Hud.
		keys.elements = new[] { Pedal<pedalTouch>("Left", keys.gameObject, pedalPress.PedalType.LEFT), Pedal<pedalTouch>("Right", keys.gameObject, pedalPress.PedalType.RIGHT) };
		Pedal<pedalPress>("Brake", ui, pedalPress.PedalType.BRAKE);

		var road = Obj("Road");
		var bend = road.AddComponent<BendRoad>();
		bend.bender = road.AddComponent<ShaderBend>();
		// Mob1 stands 40 ahead in the car's x and faces the same way; Mob2 stands at x -2 further
		// on, turned 180 degrees.
		MobCar("Mob1", new Vector3(2f, 0f, 40f), Quaternion.identity);
		MobCar("Mob2", new Vector3(-2f, 0f, 80f), Quaternion.Euler(0f, 180f, 0f));

		var effects = Obj("Effects");
		var smoke = Add<ParticleSystem>("Smoke", effects);
		smoke.gameObject.AddComponent<DespawnByTime>();
		var mirror = Obj("Mirror", effects);
		mirror.AddComponent<MeshRenderer>().sharedMaterial = new Material();
		// The mirror's curve rises from 0 to 1 over times 0 to 1, and the water's curve falls from
		// 1 to 0.5 over times 0 to 2.
		mirror.AddComponent<mirrorDistortion>().curve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f));
		var water = Obj("Water", effects);
		water.AddComponent<MeshRenderer>().sharedMaterial = new Material();
		water.AddComponent<uvScaler>().curve = new AnimationCurve(new Keyframe(0f, 1f), new Keyframe(2f, 0.5f));
		var mirrorCamera = Add<Camera>("MirrorCamera", effects);
		var mipmaps = mirrorCamera.gameObject.AddComponent<setRenterTextureMipmaps>();
		mipmaps.cam = mirrorCamera;
		mipmaps.mat = new Material();
		var popup = Obj("Popup", ui);
		Obj("Close", popup).AddComponent<disableParentTransform>();
	}

	static reviveButtonTime ReviveButton(string name, GameObject ui, ReviveReason reason)
	{
		var go = Obj(name, ui);
		var button = go.AddComponent<reviveButtonTime>();
		button.reason = reason;
		button.slider = Add<UISlider>("Countdown", go);
		// The finger-down component doubles as the button's tbTap, so tap ReviveGold reaches it.
		button.tbTap = go.AddComponent<TBFingerDown>();
		return button;
	}

	static GameObject Pedal<T>(string name, GameObject parent, pedalPress.PedalType type) where T : Component
	{
		var go = Obj(name, parent);
		var down = go.AddComponent<TBFingerDown>();
		var up = go.AddComponent<TBFingerUp>();
		var pedal = go.AddComponent<T>();
		// The pedal type and both finger components go into fields set by name, so tap Left raises
		// the down and then the up that the pedal holds.
		Set(pedal, "pedalType", type);
		Set(pedal, "tb_down", down);
		Set(pedal, "tb_up", up);
		return go;
	}

	static void MobCar(string name, Vector3 position, Quaternion rotation)
	{
		// Each traffic car gets a target object at its own start position and rotation, stored as
		// its target.
		var target = Obj(name + "Target");
		target.transform.position = position;
		target.transform.rotation = rotation;
		var car = Obj(name);
		// MobLayer is the layer that Player.Hit treats as traffic; the car's Rigidbody, Collider,
		// HingeJoint and CarCollideJoint are added after it.
		car.layer = LayerMask.NameToLayer("MobLayer");
		car.transform.position = position;
		car.AddComponent<Rigidbody>();
		car.AddComponent<Collider>();
		car.AddComponent<HingeJoint>();
		var mob = car.AddComponent<MobCar>();
		mob.target = target.transform;
		mob.m_speed = 12f;
		mob.visuals = Visuals(car);
		car.AddComponent<CarCollideJoint>();
	}
}
