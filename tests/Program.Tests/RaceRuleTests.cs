/*
 * Tests the rules of Race, BestStats, RaceCombos and TouchInput directly, without driving a scene.
 * NewRace sets the static Race.raceCombos before building a race on the current car, and a null
 * argument gives fresh combos. Frame feeds one frame of touches, steps the engine and reads isTap.
 */
using UnityEngine;
using Xunit;

public class RaceRuleTests : GameTest
{
	static Race NewRace(RaceCombos combos = null)
	{
		Race.raceCombos = combos ?? new RaceCombos();
		return new Race(DataModel.Inventory.CurrentCar);
	}

	[Fact]
	public void AddersScorePayAndCountOnlyWhilePlayingOrKilled()
	{
		var combos = new RaceCombos();
		combos.Multiply(BoosterType.Money);
		combos.Multiply(BoosterType.Scores);
		Race race = NewRace(combos);
		race.AddDistance(12.34f);
		race.AddTimeOnSpeed(2.9f);
		race.AddTimeOnLane(2f);
		race.RegisterNearMiss(1);
		race.RegisterNearMiss(3);

		// The money booster doubles the total. The inputs pay as follows: 12.34 distance pays 123,
		// 2.9 seconds at speed pays 43, 2 seconds on the lane pays 50, and near misses at levels 1
		// and 3 pay 16. Gold is therefore (123 + 43 + 50 + 16) × 2.
		Assert.Equal(123, (int)race.DistanceMoney);
		Assert.Equal(43, (int)race.TimeOnSpeedMoney);
		Assert.Equal(50, (int)race.TimeOnLaneMoney);
		Assert.Equal(16, (int)race.NearMissMoney);
		Assert.Equal(2, (int)race.nearMissCombos);
		Assert.Equal((123 + 43 + 50 + 16) * 2, (int)race.Gold);
		float points = 12.34f * 15 + 2.9f * 25 + 2f * 15 + 16 * 5;
		Assert.Equal(points, (float)race.Points, 3);
		Assert.Equal(points * race.car.CarBonus * 2, (float)race.PointsWithBonus, 2);

		race.Fuel = 1000f;
		// Fuel set above the start is expected to clamp to StartingFuel.
		Assert.Equal(race.StartingFuel, race.Fuel);
		race.Kill();
		Assert.Equal(0f, race.Fuel);
		race.AddDistance(1f);
		race.RegisterNearMiss(1);
		// While the race is killed, distance still pays (123 + 10 = 133) but the near miss adds
		// nothing.
		Assert.Equal(133, (int)race.DistanceMoney);
		Assert.Equal(16, (int)race.NearMissMoney);

		// While paused, every adder and setter is ignored: money stays, the added 5 is dropped and
		// health stays at the 0 the kill left.
		race.Pause(true);
		race.AddDistance(1f);
		race.AddTimeOnSpeed(1f);
		race.AddTimeOnLane(1f);
		race.NearMissMoney += 5;
		race.Health = 50f;
		Assert.Equal(133, (int)race.DistanceMoney);
		Assert.Equal(43, (int)race.TimeOnSpeedMoney);
		Assert.Equal(50, (int)race.TimeOnLaneMoney);
		Assert.Equal(16, (int)race.NearMissMoney);
		Assert.Equal(0f, race.Health);
	}

	[Fact]
	public void ReviveCostsRiseAndTakeGoldOnlyForGold()
	{
		Race race = NewRace();
		race.Kill();
		// The cost rises by 500 per revive, giving 500, 1000 and then 1500. A video revive takes
		// no gold but still raises the cost, and after three revives both kinds give AllUsed.
		Assert.Equal(500, (int)race.ReviveCost);
		Assert.Equal(ReviveStatus.Success, race.Revive(ReviveReason.Gold));
		Assert.Equal(0, DataModel.PlayerInfo.Gold);
		Assert.Equal(RaceState.Playing, race.Status);
		Assert.Equal(race.StartingHealth, race.Health);
		Assert.Equal(race.StartingFuel, race.Fuel);

		Assert.Equal(1000, (int)race.ReviveCost);
		Assert.Equal(ReviveStatus.NoGold, race.Revive(ReviveReason.Gold));
		Assert.Equal(ReviveStatus.Success, race.Revive(ReviveReason.Video));
		Assert.Equal(0, DataModel.PlayerInfo.Gold);
		Assert.Equal(1500, (int)race.ReviveCost);
		DataModel.PlayerInfo.Gold = 1500;
		Assert.Equal(ReviveStatus.Success, race.Revive(ReviveReason.Gold));
		Assert.Equal(0, DataModel.PlayerInfo.Gold);

		Assert.Equal(ReviveStatus.AllUsed, race.CanRevive(ReviveReason.Video));
		Assert.Equal(ReviveStatus.AllUsed, race.Revive(ReviveReason.Gold));
	}

	[Fact]
	public void BestStatsKeepStrictMaximaAndClearSaved()
	{
		var best = new BestStats { saved = true };
		Race far = NewRace();
		far.AddDistance(10f);
		// UpdateStats returns true only when some stat strictly rises, and then it clears saved.
		Assert.True(best.UpdateStats(far));
		Assert.False(best.saved);
		Assert.Equal(10f, (float)best.distance);

		best.saved = true;
		Assert.False(best.UpdateStats(far));
		Assert.True(best.saved);

		Race near = NewRace();
		near.RegisterNearMiss(1);
		// Each stat keeps its own maximum: the near miss raises coins to 5 while distance stays at
		// 10.
		Assert.True(best.UpdateStats(near));
		Assert.Equal(10f, (float)best.distance);
		Assert.Equal(5, (int)best.coins);
		Assert.False(best.saved);
	}

	[Fact]
	public void CombosDoubleTheirBoosterAndClonesStayApart()
	{
		var combos = new RaceCombos();
		// Multiply doubles by default, so two fuel calls give 4; a given factor such as 3 is used
		// instead, and the clone's money doubling leaves the original's gold bonus at 1.
		combos.Multiply(BoosterType.Fuel);
		combos.Multiply(BoosterType.Fuel);
		combos.Multiply(BoosterType.Health, 3f);
		combos.Multiply(BoosterType.Scores);
		var clone = combos.Clone();
		clone.Multiply(BoosterType.Money);

		Assert.Equal(new[] { 4f, 3f, 2f, 1f }, new[] { combos.fuelBonus, combos.healthBonus, combos.pointsBonus, combos.goldBonus });
		Assert.Equal(new[] { 4f, 3f, 2f, 2f }, new[] { clone.fuelBonus, clone.healthBonus, clone.pointsBonus, clone.goldBonus });
	}

	static bool Frame(float seconds, params Touch[] touches)
	{
		Input.SetTouches(touches);
		Engine.Step(seconds);
		return TouchInput.isTap();
	}

	[Fact]
	public void OnlyAQuickStillTouchIsATap()
	{
		var at = new Touch { position = new Vector2(100f, 100f), tapCount = 1 };
		var moved = new Touch { position = new Vector2(200f, 100f), tapCount = 1 };
		var inGui = new Touch { position = new Vector2(1000f, 400f), tapCount = 1 };

		// A touch held for 0.05 s and then lifted is a tap on the release frame, and isTap stays
		// true when read again before the next step.
		Assert.False(Frame(0.05f, at));
		Assert.True(Frame(0.05f));
		Assert.True(TouchInput.isTap());

		Assert.False(Frame(0.05f, at));
		// A touch held for 0.35 s in all, or one moved by 100 px, is not a tap, even a frame
		// later.
		Assert.False(Frame(0.3f, at));
		Assert.False(Frame(0.05f));

		Assert.False(Frame(0.05f, at));
		Assert.False(Frame(0.05f, moved));
		Assert.False(Frame(0.05f));
		Assert.False(Frame(0.3f));

		// A touch at (1000, 400) is expected not to count as a tap.
		Assert.False(Frame(0.05f, inGui));
		Assert.False(Frame(0.05f));
	}
}
