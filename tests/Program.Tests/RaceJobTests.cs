/*
 * Plays races through the menu with scripted commands and checks what the race, HUD, windows and
 * gold show. Start reloads the menu on each call, picks a control scheme, turns adverts off and
 * drives at 20, so a test can begin a fresh race partway through. Top needs an open window, and
 * Car reads the player's current body.
 */
using ObreDor;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class RaceJobTests : GameTest
{
	static Race Start(string control = "KEYS")
	{
		Load(Constants.Scenes.MENU);
		Do("click Control" + control);
		// Cleared after the menu loads and before Play; with an advert ready, Play opens the
		// booster window instead.
		Advertisement.ready = false;
		Do("click Play");
		Do("drive 20");
		return DataModel.RaceManager.CurrentRace;
	}

	static WindowType Top()
	{
		return Windows.GetLastWindow().GetWindowType();
	}

	static Rigidbody Car()
	{
		return PlayerControl.instance.rigidbody;
	}

	[Fact]
	public void PlayStartsAtOnceWithoutVideoAndBoostsFuelAfterOne()
	{
		Race plain = Start();
		Assert.Equal(Constants.Scenes.CITY_DAY, Application.loadedLevelName);
		Assert.Equal(100f, plain.StartingFuel);

		Load(Constants.Scenes.MENU);
		Advertisement.ready = true;
		Do("click Play");
		Assert.Equal(WindowType.BoosterWindows, Top());
		Do("click Fuel");
		Assert.True(Player.Find("Fuel/On").activeSelf);
		Do("click Start");

		Race race = DataModel.RaceManager.CurrentRace;
		Assert.Equal(Constants.Scenes.CITY_DAY, Application.loadedLevelName);
		Assert.Equal(RaceState.Playing, race.Status);
		// The fuel booster doubles the plain 100 to 200, and the combo's fuel bonus is expected to
		// be back at 1 once the race has started.
		Assert.Equal(200f, race.StartingFuel);
		Assert.Equal(200f, race.Fuel);
		Assert.Equal(1f, DataModel.PlayerInfo.raceCombos.fuelBonus);
		Assert.Equal(1, Advertisement.shownCount);
	}

	[Fact]
	public void DrivingFeedsTheRaceAndTheOpposingLaneGui()
	{
		Race race = Start();
		Do("wait 1");
		Assert.InRange((float)race.Distance, 2f, 2.3f);
		Do("key Space");
		Do("drive 20");
		Do("wait 1");
		Assert.Equal(20f, Car().velocity.z, 3);
		Assert.True(race.Fuel < race.StartingFuel);
		Assert.False(PlayerControl.instance.opposingLaneGui.activeSelf);

		Do("key LeftArrow 3");
		Assert.True(PlayerControl.instance.transform.position.x < 0f);
		Assert.True(race.TimeOnLane > 0.5f);
		Assert.Equal(race.TimeOnLane.ToString("0.0"), Text("Hud/OpposingLane/Time"));
		// Points weight distance by 15, time at speed by 25 and time on the opposing lane by 15,
		// checked to two decimals.
		Assert.Equal((float)race.Points, race.Distance * 15 + race.TimeOnSpeed * 25 + race.TimeOnLane * 15, 2);
		Assert.Equal((int)(race.DistanceMoney + race.TimeOnSpeedMoney + race.TimeOnLaneMoney), (int)race.Gold);
		// Right stays held through the left press, so after that press the steer value is expected
		// to keep rising toward the right.
		Input.SetKey(KeyCode.RightArrow, true);
		Do("wait 0.1");
		Do("key LeftArrow 1");
		float steer = KeysControll.instance.newTranslation;
		Do("wait 1");
		Assert.True(KeysControll.instance.newTranslation > steer);
		Input.SetKey(KeyCode.RightArrow, false);
		Do("wait 1");

		var right = Player.Find("Right").GetComponent<TBFingerDown>();
		right.RaiseFingerDown();
		Do("wait 2");
		Assert.True(KeysControll.instance.newTranslation > 0f);
		var brake = Player.Find("Brake").GetComponent<TBFingerDown>();
		brake.RaiseFingerDown();
		Do("wait 1");
		Assert.InRange(Car().velocity.z, 1f, 19f);

		// Start reloads the menu, so this is a fresh race steered by tilt instead of keys.
		Start("GYRO");
		Do("tilt -1");
		Do("wait 2");
		Assert.True(PlayerControl.instance.transform.position.x < 0f);
	}

	[Fact]
	public void NearMissesRaiseTheComboAndAHitBreaksIt()
	{
		Race race = Start();
		Do("pass");
		Do("pass");
		Assert.Equal(2, ComboManager.getInstance().comboLevel);
		Assert.Equal(2, (int)race.nearMissCombos);
		// The first two near misses are expected to pay 5 and then 9.
		Assert.Equal(5 + 9, (int)race.NearMissMoney);

		Do("hit MobLayer");
		Assert.Equal(0, ComboManager.getInstance().comboLevel);
		Do("pass");
		// The hit reset the combo, so this pass pays 5 again like the first: 14 + 5 = 19.
		Assert.Equal(19, (int)race.NearMissMoney);
	}

	[Fact]
	public void HitsScrapesAndAStuckCarEndInACrash()
	{
		Race race = Start();
		var mob = Find<MobCar>("Mob1");
		Do("hit MobLayer");
		Assert.Equal(75f, race.Health);
		Assert.False(mob.isAlive);
		Assert.Null(mob.GetComponent<HingeJoint>());

		Do("scrape 1");
		float health = race.Health;
		Assert.InRange(health, 71f, 72.5f);
		Do("drive 5");
		Do("scrape 1");
		// At the lower speed set by drive 5, a scrape is expected to cost no health.
		Assert.Equal(health, race.Health);

		Car().transform.rotation = Quaternion.Euler(0f, 0f, 40f);
		Do("wait 1");
		Assert.True(Car().transform.up.y > 0.9f);

		Do("drive 0");
		Do("wait 2.5");
		Assert.True(Car().velocity.magnitude > 10f);

		Do("hit MobLayer hard");
		Assert.Equal(RaceState.Killed, race.Status);
		Assert.True(Player.Find("ReviveGold").activeSelf);
		Assert.True(Player.Find("ReviveVideo").activeSelf);
	}

	[Fact]
	public void ReviveForGoldOrVideoAndGiveUpShowsTheFinish()
	{
		Race race = Start();
		Do("hit MobLayer hard");
		GameObject gold = Player.Find("ReviveGold");
		Do("tap ReviveGold");
		Assert.Equal(RaceState.Playing, race.Status);
		// The first gold revive costs 500, which is all of the starting gold.
		Assert.Equal(0, DataModel.PlayerInfo.Gold);
		Assert.False(gold.activeSelf);

		Do("drive 20");
		Do("hit MobLayer hard");
		Do("tap ReviveGold");
		// The next revive costs more than the empty purse, so the NotEnoughMoney window opens and
		// the race stays killed.
		Assert.Equal(WindowType.NotEnoughMoney, Top());
		Assert.Equal(RaceState.Killed, race.Status);
		Advertisement.ready = true;
		Do("tap ReviveVideo");
		Assert.Equal(RaceState.Playing, race.Status);
		Assert.Equal(1, Advertisement.shownCount);

		// Each give-up route starts its own race and crash, and each must end the race with the
		// finish window on top.
		foreach (string giveUp in new[] { "wait 31", "tap Finish", "key Escape" })
		{
			race = Start();
			Do("hit MobLayer hard");
			Do(giveUp);
			Assert.Equal(RaceState.Finished, race.Status);
			Assert.Equal(WindowType.FinishGameWindow, Top());
		}
	}

	[Fact]
	public void PauseStopsTimeAndExitReturnsToTheMenu()
	{
		Race race = Start();
		Do("tap Pause");
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(RaceState.Paused, race.Status);
		Assert.Equal(WindowType.PauseGameWindow, Top());
		Assert.True(EffectOn<GrayscaleEffect>());
		float distance = race.Distance;
		Do("wait 1");
		Assert.Equal(distance, (float)race.Distance);

		Do("click Resume");
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(RaceState.Playing, race.Status);
		Assert.Null(Windows.GetLastWindow());
		Assert.False(EffectOn<GrayscaleEffect>());

		Do("tap Pause");
		Do("key Escape");
		Assert.Equal(RaceState.Playing, race.Status);
		Assert.Equal(1f, Time.timeScale);

		Do("tap Pause");
		Do("click Exit");
		Assert.Equal(Constants.Scenes.MENU, Application.loadedLevelName);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(RaceState.Aborted, race.Status);
	}

	[Fact]
	public void RaceEndCreditsGoldOnceAndSavesTheBest()
	{
		Race exited = Start();
		Do("wait 2");
		Do("tap Pause");
		Do("click Exit");
		Race race = Start();
		// Exiting added the first race's gold to the starting 500 before the second race began.
		int gold = 500 + exited.Gold;
		Assert.Equal(gold, DataModel.PlayerInfo.Gold);

		Do("wait 1");
		Do("hit MobLayer hard");
		Do("tap Finish");
		// Aborting after the finish must not credit the race's gold a second time.
		DataModel.RaceManager.AbortRace();
		gold += race.Gold;
		Assert.Equal(gold, DataModel.PlayerInfo.Gold);
		// A new RaceManager reads the saved best stats, which are expected to come from the first
		// race because it ran two seconds before exiting while the second crashed after one.
		var saved = new RaceManager();
		saved.LoadFromLocal();
		Assert.Equal((float)exited.Distance, (float)saved.bestStats[0].distance);
		Assert.Equal((float)exited.PointsWithBonus, (float)saved.bestStats[0].points);

		Do("click Menu");
		Assert.Equal(gold.ToString(), Text("Menu/Gold"));
	}
}
