/*
 * Owns the current race and one best-result entry per RaceMap value, persisted under the race
 * manager key. StartRace settles any unfinished earlier race, then builds a new Race from the
 * inventory's current car and announces it through RaceChanged. AbortRace finishes the race,
 * reports analytics, updates the best stats and pays the race's gold to the player. ExitRace only
 * calls Abort on the race, without paying.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
public class RaceManager : SaveableClass
{

  private Race current;
  public List<BestStats> bestStats;
  public Race CurrentRace
  {
    get
    {
      return current;
    }
    private set
    {
      current = value;
      if (RaceChanged != null) RaceChanged(this, current);
    }
  }

  public event Action<RaceManager, Race> RaceChanged;
  public RaceManager()
  {
    int mapCount = Enum.GetNames(typeof (RaceMap)).Length;
    bestStats = new List<BestStats>();
    for (int i=0; i<mapCount;i++)
      bestStats.Add(new BestStats());
  }
  
  public Race StartRace()
  {


    // An unfinished previous race is settled through AbortRace first, so its gold and best stats
    // are recorded before it is replaced.
    if (CurrentRace != null && CurrentRace.Status != RaceState.Finished)
      AbortRace();
    CharacterWindowManager.RaceCounts++;
    CurrentRace = new Race(DataModel.Inventory.CurrentCar);
    UserActionsManager.Instance.Reset();
    return CurrentRace;
  }
  public void ExitRace()
  {
    if (CurrentRace==null)
    {
      throw new Exception("Race is not created");
    }
    CurrentRace.Abort();
  }

	public Race AbortRace()
	{
    if (CurrentRace==null)
    {
      throw new Exception("Race is not created");
    }
    // A race that is already Finished returns at once, so a second call pays nothing more.
    if (CurrentRace.Status == RaceState.Finished)
    {
      return CurrentRace;
    }
    CurrentRace.Finish();
    
		GameAnalyticsEvents.ReportFinalDistance((int)CurrentRace.Distance);
		GameAnalyticsEvents.ReportFinalPoints((int)CurrentRace.PointsWithBonus);
    
    
	  var bestResult = BestResultForMap(CurrentRace.Id);
    var isChanged = bestResult.UpdateStats(CurrentRace);

    if (isChanged)
      MarkAsChanged();

    DataModel.PlayerInfo.Gold += CurrentRace.Gold;
    
    return CurrentRace;
	}

  /// <summary>
  /// Pause the race.
  /// </summary>
  public void PauseRace(bool pause)
  {
    CurrentRace.Pause(pause);
  }



  public override string keyToSave
  {
    get { return Constants.Prefs.RACE_MANAGER; }
  }
  
  public BestStats BestResultForMap(string map)
  {
    // Every map name returns the first entry, so all maps share one best result.
    return bestStats[0];
  }

  public static string MapForResult(int map)
  {
    return MapForResult((RaceMap) map);
  }

  public static string MapForResult(RaceMap map)
  {
    // Every map value maps to the CITY_DAY scene.
    return Constants.Scenes.CITY_DAY;
  }
}
