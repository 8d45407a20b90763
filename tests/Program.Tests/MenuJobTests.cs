/*
 * Exercises menu jobs end to end: progress that must survive an engine reset, the window stack
 * with its blur, depth and quit path, a refused store receipt, settings written to PlayerPrefs,
 * and the roadmap page that starts a race. Top dereferences the last window, so it is only used
 * while a window is open; GetLastWindow gives null when none is.
 */
using System;
using ObreDor;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class MenuJobTests : GameTest
{
	static WindowType Top { get { return Windows.GetLastWindow().GetWindowType(); } }

	[Fact]
	public void ProgressComesBackAfterARestart()
	{
		// With no advert ready, Play is expected to start the race at once instead of opening the
		// booster window.
		Advertisement.ready = false;
		Load(Constants.Scenes.MENU);
		DataModel.PlayerInfo.Gold = 2500;
		Do("click Garage");
		Do("click Upgrades");
		Do("click Buy");
		Do("click Back");
		Do("click Colors");
		Do("click Scroll.MoveNext true");
		Do("click Buy");
		Do("key Escape");
		Do("key Escape");
		Do("click Map");
		// Three stars on the first point, saved locally, are expected to put the map's wave on
		// Point1 after the restart.
		var map = InstancePool.Get<PointsModelsController>();
		map.GetPoint(0).stars = 3;
		map.SaveLocal();
		Do("click Back");
		Do("click Play");
		Do("drive 20");
		Do("wait 3");
		Do("tap Pause");
		Do("click Exit");
		Do("click Play");
		int gold = DataModel.PlayerInfo.Gold;
		float best = DataModel.RaceManager.bestStats[0].distance;
		string folder = Application.persistentDataPath;

		// The reset clears the engine, so the same PlayerPrefs folder is set again before loading
		// to read back what was saved.
		Engine.Reset();
		Application.persistentDataPath = folder;
		Load(Constants.Scenes.MENU);

		Assert.Equal(gold.ToString(), Text("Menu/Gold"));
		// Assert.Same requires the current car to be the very object the inventory holds for
		// CarAscari, not an equal copy.
		Assert.Same(DataModel.Inventory.CurrentCar, DataModel.Inventory.GetCar("CarAscari"));
		Assert.Equal("ColorRed", DataModel.Inventory.CurrentCar.GetIdInSlot(BuyableItemType.Color));
		Assert.Equal(2f, DataModel.PlayerInfo.raceCombos.fuelBonus);
		Assert.True(best > 0f);
		Assert.Equal(best, (float)DataModel.RaceManager.bestStats[0].distance);
		Do("click Map");
		Assert.Equal(Player.Find("Point1").transform.position, Player.Find("Map/Wave").transform.position);
	}

	[Fact]
	public void WindowsOpenStackCloseAndQuit()
	{
		string quit = null;
		Application.LogCallback log = (message, stack, type) => quit = message;
		Load(Constants.Scenes.MENU);
		Do("click Shop");
		Assert.Equal(1f, Windows.GetLastWindow().camera.orthographicSize);
		Assert.True(EffectOn<Blur>());
		float firstDepth = Windows.GetLastWindow().camera.depth;
		Resources.Load<Window>("Windows/RateUs").settings.depthIsStatic = true;
		Do("click Rate");
		Assert.Equal(WindowType.RateUs, Top);
		Do("click Later");
		Assert.Equal(WindowType.GoldstoreWindow, Top);
		Assert.True(EffectOn<Blur>());
		Do("click Close");
		Assert.Null(Windows.GetLastWindow());
		Assert.False(EffectOn<Blur>());
		Do("key Escape");
		Assert.Equal(WindowType.ExitWindow, Top);
		Assert.Equal(firstDepth, Windows.GetLastWindow().camera.depth);
		// The handler is attached only around Yes, so quit keeps the last message logged during
		// that click.
		Application.logMessageReceived += log;
		Do("click Yes");
		Application.logMessageReceived -= log;
		Assert.Equal("Quit", quit);
		Do("click No");
		GUIWaiter.Instance.ShowLoading();
		Player.Run(2);
		Assert.Equal(WindowType.WaitWindow, Top);
		GUIWaiter.Instance.ShowDialog();
		Player.Run(2);
		// After the loading window and then the dialog, one window is expected to be counted as
		// created, with the dialog on top.
		Assert.Equal(1, Windows.GetCountCreated());
		Assert.Equal(WindowType.OkWindow, Top);
		var restore = new GameObject("Restore").AddComponent<ButtonRestoreProgress>();
		restore.window = Windows.GetLastWindow();
		restore.OnClick();
		Player.Run(2);
		Assert.Null(Windows.GetLastWindow());
		AchievementWindow.Instance.ShowAchievement("Title", "Text");
		Assert.Equal("Title", Text("Achievement/Title"));
		Do("wait 3.1");
		Assert.False(AchievementWindow.Instance.achievementShowable.showed);
	}

	[Fact]
	public void CoinsShopPurchaseFailsUnpaidAndARefusedReceiptGivesNothing()
	{
		Load(Constants.Scenes.MENU);
		Do("click Shop");
		Assert.Equal("$0.99", Text("Gold1/Cost"));
		Do("click Gold1");
		Assert.Equal(WindowType.OkWindow, Top);
		Do("click Ok");
		Do("click Restore");
		// The store reports the product as bought with this receipt; gold staying at the starting
		// 500 and PaidOnce staying false show that the receipt was refused.
		Unibiller.TestOnlyMarkBought("com.obredor.gold1", Receipt("{\"orderId\":\"1\"}", "AAAA"));
		Assert.Equal(500, DataModel.PlayerInfo.Gold);
		Assert.False(DataModel.PlayerInfo.PaidOnce);
	}

	/// <summary>
	/// Embeds json as a string value by escaping each quote as backslash-quote; signature is
	/// inserted unescaped, so it must hold no quote or backslash.
	/// </summary>
	static string Receipt(string json, string signature)
	{
		return "{\"json\":\"" + json.Replace("\"", "\\\"") + "\",\"signature\":\"" + signature + "\"}";
	}

	[Fact]
	public void SettingsAreAppliedAndSaved()
	{
		Load(Constants.Scenes.MENU);
		Do("click Settings.OnClickMinusMusic");
		Assert.Equal(0.9f, PlayerPrefs.GetFloat("music_volume"), 3);
		Assert.Equal(0.9f, MasterAudio.PlaylistMasterVolume, 3);
		Do("click ControlKEYS");
		Assert.Equal(1, PlayerPrefs.GetInt("control"));
		Assert.Equal(Constants.ControllType.KEYS, Constants.Default.controllType);
		Do("click CameraFAR");
		// The default of -1 tells a missing key apart from a stored 0, which CameraFAR is expected
		// to write.
		Assert.Equal(0, PlayerPrefs.GetInt("GameCameraSettings", -1));
		Assert.Equal(Constants.CameraType.FAR, Constants.Default.GameCameraSettings);
		Do("click SignIn");
		Do("click Never");
		Assert.Equal(1, PlayerPrefs.GetInt("loginToGP"));
	}

	[Fact]
	public void RoadmapPointStartsARace()
	{
		Advertisement.ready = false;
		Load(Constants.Scenes.MENU);
		Do("click Map");
		Assert.Equal(Player.Find("Point0").transform.position, Player.Find("Map/Wave").transform.position);
		Assert.Equal(0.1f, Find<SetPathOffset>("Map/Path").material.GetFloat("_Status"));
		UICamera.Notify(Player.Find("Map/Drag"), "OnDrag", new Vector2(100f, 0f));
		Assert.Equal(1f, Player.Find("Map/Drag").transform.localPosition.x, 3);
		var points = Find<PointsController>("Map/Points");
		Assert.False(points.CanMoveRight());
		// Giving the first five points a star and calling Init again is expected to fill the path
		// status to 0.9 and let the map page right.
		for (int i = 0; i < 5; i++) InstancePool.Get<PointsModelsController>().GetPoint(i).stars = 1;
		points.Init();
		Assert.Equal(0.9f, points.pathOffset.material.GetFloat("_Status"));
		Assert.True(points.CanMoveRight());
		points.MoveRight();
		Assert.Equal(0.1f, points.pathOffset.material.GetFloat("_Status"));
		Do("click Point2");
		Assert.Equal(WindowType.SelectModeRoadMap, Top);
		Assert.Equal(7, PickRaceMode.createdRandom.index);
		Do("click Start");
		Assert.Equal(Constants.Scenes.CITY_DAY, Application.loadedLevelName);
		Assert.Equal(RaceState.Running, DataModel.RaceManager.CurrentRace.Status);
	}
}
