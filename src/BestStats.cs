/*
 * Keeps the best distance, points and near-miss coins for one map as obscured values. UpdateStats
 * raises each field only when the race beats it, and clears saved whenever anything changed so the
 * owner knows to persist again.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class BestStats : SerializableClass
{


  public ObscuredFloat distance;
  public ObscuredFloat points;
  public ObscuredInt coins;
  public bool saved;

  /// <summary>
  /// Обновляет поля результата гонки.
  /// </summary>
  /// <returns><c>true</c>, если обновить дополнительне поля, <c>false</c> иначе.</returns>
  /// <param name="race">Race.</param>
  public bool UpdateStats(Race race)
  {
    // Every CompareMax call runs, so each best is raised on its own even after an earlier one
    // already changed.
    bool isChanged = CompareMax(ref distance, race.Distance);
    isChanged |= CompareMax(ref points, race.PointsWithBonus);
    isChanged |= CompareMax(ref coins, race.NearMissMoney);
    if(isChanged)
    {
      saved = false;
    }
    return isChanged;
  }
  /// <summary>
  /// The comparison is strict, so an equal value leaves oldValue alone and returns false; for
  /// example, old 120 and new 120 gives false.
  /// </summary>
  public bool CompareMax(ref ObscuredFloat oldValue,ObscuredFloat newValue)
  {
    bool result = oldValue < newValue;
    if (result)
      oldValue = newValue;
    return result;
  }
  public bool CompareMax(ref ObscuredInt oldValue, ObscuredInt newValue)
  {
    bool result = oldValue < newValue;
    if (result)
      oldValue = newValue;
    return result;
  }
  
}
