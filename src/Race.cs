/*
 * Tracks one run's distance, time on speed, time in the oncoming lane, near-miss money, fuel and
 * health. Each increment is turned into points and raises change events. The two CanBeChanged
 * overloads let progress count only while the status is Playing or Killed and the change is
 * nonzero. Starting fuel and health come from the car scaled by the static raceCombos, which must
 * be set before construction; Gold and PointsWithBonus scale their totals by the same combos.
 * Kill, Abort and Finish set the status and then zero fuel and health, while Revive refills them
 * for a cost.
 */
using UnityEngine;
using System;
using CodeStage.AntiCheat.ObscuredTypes;

public class Race
{

  public static PickRaceMode pickRaceMode;
  private float timeOnLane;

  public event Action<Race,float> DistanceChangedEvent;
  public event Action<Race> FuelChangedEvent;
  public event Action<Race> HealthChangedEvent;
  public event Action<Race, int> NearMissMoneyChangedEvent;  
  public event Action<Race, float> PointsChangedEvent;
  public event Action<Race> RaceStatusChanged;

	private RaceState status;
	public RaceState Status
	{
		get { return status; }
		set
		{
			status = value;
			// Raises RaceStatusChanged on every assignment, even when the status is unchanged; the
			// constructor writes the field directly, so no status event fires at creation.
			RaceStatusChanged.CallCallback(this);
		}
	}

	private ObscuredFloat timeOnSpeed;

  public static RaceCombos raceCombos;

	public float TimeOnSpeed { get { return timeOnSpeed; } }
	public void AddTimeOnSpeed(float delta)
	{
	  if (!CanBeChanged(delta))
		  return;
	  
	  timeOnSpeed += delta;
		AddPoints(delta * Constants.Default.TIME_OVER_N_SCORE_MULTIPLIER);
	}
  public ObscuredInt TimeOnSpeedMoney { get { return (int) (TimeOnSpeed * Constants.Default.TIME_OVER_N_MULTIPLIER_MONEY); } }


	private ObscuredFloat distance;
	public ObscuredFloat Distance
	{ 
	  get {return distance;}
	}
	public void AddDistance(float delta)
	{
    if (!CanBeChanged(delta))
      return;
	  
	  distance += delta;
	  

	  AddPoints(delta * Constants.Default.DISTANCE_SCORE_MULTIPLIER);

    DistanceChangedEvent.CallCallback(this, delta);
	}
  public ObscuredInt DistanceMoney { get { return (int) ((float) Distance * Constants.Default.DISTANCE_MULTIPLIER_MONEY); } }



	/// <summary>
	/// Время в секундах движения по встречке
	/// </summary>
	/// <value>The time on lane.</value>
	public float TimeOnLane { get {return timeOnLane;}}
	public void AddTimeOnLane(float delta)
	{
    if (!CanBeChanged(delta))
		  return;
	  
	  // Reports the whole seconds crossed by this step: 2.8 plus 0.5 gives 3 minus 2, so 1 second
	  // is reported. Many small deltas inside one second report nothing until the boundary is
	  // crossed.
	  int analyticalTimeOnLane = (int) timeOnLane;
		timeOnLane+=delta;
		
		int secondsOnLane =  (int) timeOnLane - analyticalTimeOnLane;
		if (secondsOnLane > 0)
			GameAnalyticsEvents.ReportOncomingLane(secondsOnLane);
		AddPoints(delta * Constants.Default.TIME_ON_LANE_SCORE_MULTIPLIER);
	}
  public ObscuredInt TimeOnLaneMoney { get { return (int) (TimeOnLane * Constants.Default.TIME_ON_LANE_MULTIPLIER_MONEY); } }


	public ObscuredInt nearMissCombos;

	public void RegisterNearMiss(int comboLevel)
	{
    // Only Playing counts here, unlike CanBeChanged, which also accepts Killed.
    if (status != RaceState.Playing)
      return;
  	nearMissCombos++;
  	GameAnalyticsEvents.ReportNearMiss(1);
		GameAnalyticsEvents.ReportMaxCombo(comboLevel);
    ObscuredInt hitMoney = Constants.Default.NEAR_MISS_MONEY;
    // Combo levels above 1 add a per-level bonus; level 3 pays NEAR_MISS_MONEY plus 3 times
    // COMBO_MULTIPLIER_MONEY.
    if (comboLevel > 1)
      hitMoney += comboLevel * Constants.Default.COMBO_MULTIPLIER_MONEY;
    // Goes through the NearMissMoney setter, which adds the matching points and raises the money
    // event.
    NearMissMoney += hitMoney;

	}



  public string Id { get {return Application.loadedLevelName;}}



  private ObscuredFloat fuel;
	public float Fuel
	{
		get {return fuel;} 
		set 
		{
      if (!CanBeChanged(fuel, value))
        return;
      // Clamped to the range 0 to StartingFuel, so a refill never exceeds the boosted starting
      // value.
      fuel = Mathf.Clamp(value, 0, StartingFuel);
      OnFuelChangedEvent(this);
      
		}
	}



	private ObscuredFloat health;
	public float Health
	{
		get {return health;} 
		set 
		{ 

      if (!CanBeChanged(health, value))
        return;
      health = Mathf.Clamp(value, 0, StartingHealth);
      HealthChangedEvent.CallCallback(this);
		}
	}




  private ObscuredInt coins;
  public ObscuredInt NearMissMoney
  {
    get { return coins; }
    set
    {
      if (!CanBeChanged(coins, value))
        return;
      // The delta, not the new total, drives points and the event; going from 50 to 70 adds 20
      // times NEAR_MISS_SCORE_MULTIPLIER points.
      int delta = value-coins;
      coins = value;
      AddPoints(delta*Constants.Default.NEAR_MISS_SCORE_MULTIPLIER);
      NearMissMoneyChangedEvent.CallCallback(this, delta);
    }
  }
  

  private ObscuredFloat points;
  public ObscuredFloat Points { get { return points; } }
  private void AddPoints(float delta)
  {
    points += delta;
    PointsChangedEvent.CallCallback(this, delta);
  }

  /// <summary>
  /// Raw points times the car's bonus and the points combo; 1000 points times 1.1 times 2 gives
  /// 2200.
  /// </summary>
  public ObscuredFloat PointsWithBonus { get { return (float) Points * car.CarBonus * raceCombos.pointsBonus; } }

	
  private ObscuredInt reviveCount;
  
  
  public bool IsFinished
  {
    get { return Status == RaceState.Aborted || Status == RaceState.Finished; }
  }

	public readonly CarBuyableItem car;
	public Race(CarBuyableItem car)
	{

		this.car = car;
		var fuel = car.Fuel * raceCombos.fuelBonus;
    // StartingFuel and StartingHealth are set before Fuel and Health, because those setters clamp
    // to them.
    StartingFuel = fuel;
		Fuel = fuel;
		var health = car.Health * raceCombos.healthBonus;
    StartingHealth = health;
		Health = health;
		reviveCount = Constants.Default.REVIVE_COUNT;
		status = RaceState.Playing;
    
	}
	public float StartingFuel { get; private set; }
	public float StartingHealth { get; private set; }

	public void RefillFuel()
	{
		Fuel = StartingFuel;
	}
	public void RepairCar()
	{
		Health = StartingHealth;
	}

	private bool CanBeChanged(float oldValue, float newValue)
	{
	  // Accepts a write only in the Playing or Killed state and only when the value actually
	  // differs, so an unchanged write raises no event.
	  return (status == RaceState.Playing || status == RaceState.Killed) && oldValue != newValue;
	}


  private bool CanBeChanged(float value)
  {
    return (status == RaceState.Playing || status == RaceState.Killed) && value != 0;
  }


  public void Kill()
  {
    Status = RaceState.Killed;
    Fuel = 0;
    Health = 0;
  }
  
  public void Abort()
  {
    Status = RaceState.Aborted;
    Fuel = 0;
    Health = 0;
  }
  public void Finish()
  {
    Status = RaceState.Finished;
    Fuel = 0;
    Health = 0;
  }
  /// <summary>
  /// All four money sources are summed before the gold combo is applied, then truncated;
  /// (100+20+50+30) times 2 gives 400.
  /// </summary>
  public ObscuredInt Gold { get { return (int) ((DistanceMoney + TimeOnSpeedMoney + NearMissMoney+ TimeOnLaneMoney)*raceCombos.goldBonus);} }
  public void Pause(bool pause)
  {
    Status = pause ? RaceState.Paused : RaceState.Playing;
  }

  
  
  /// <summary>
  /// The cost grows as revives are used: with 3 left it is REVIVE_COST times 1, and with 2 left it
  /// is REVIVE_COST times 2.
  /// </summary>
  public ObscuredInt ReviveCost { get { return (Constants.Default.REVIVE_COST*(4-this.reviveCount)); } }

  public ReviveStatus CanRevive(ReviveReason reason)
  {
    if (reviveCount==0)
      return ReviveStatus.AllUsed;
    // Only gold revives need money; any other reason passes as long as a revive remains.
    if (reason==ReviveReason.Gold && ReviveCost>DataModel.PlayerInfo.Gold)
      return ReviveStatus.NoGold;
    return ReviveStatus.Success;
  }
  public ReviveStatus Revive(ReviveReason reason)
  {
    var status = CanRevive(reason);
    if (status != ReviveStatus.Success)
      return status;
    if (reason==ReviveReason.Gold)
      DataModel.PlayerInfo.Gold -= ReviveCost;
    reviveCount--;
    Fuel = StartingFuel;
    Health = StartingHealth;
    // Fuel and health are restored while the status is still Killed or Playing, which CanBeChanged
    // accepts, and only then does the status return to Playing.
    Status = RaceState.Playing;
    return ReviveStatus.Success;
  }

  protected virtual void OnFuelChangedEvent(Race obj)
  {
    if (FuelChangedEvent != null) FuelChangedEvent(obj);
  }
}
