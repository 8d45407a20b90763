/*
 * Holds four multipliers, all starting at 1, that scale a race's points, gold, health and fuel.
 */
using System;
using UnityEngine;
[Serializable]
public class RaceCombos : SerializableClass
{
  public float pointsBonus=1;
  public float goldBonus=1;
  public float healthBonus=1;
  public float fuelBonus=1;



  /// <summary>
  /// Each call multiplies one field, so applying the same type twice with the default 2 gives 4; a
  /// type not listed leaves every field unchanged.
  /// </summary>
  public void Multiply(BoosterType type, float bonus = 2)
  {
    switch (type)
    {
      case BoosterType.Fuel:
        fuelBonus *=bonus;
        break;
      case BoosterType.Health:
        healthBonus *= bonus;
        break;
      case BoosterType.Money:
        goldBonus *= bonus;
        break;
      case BoosterType.Scores:
        pointsBonus *= bonus;
        break;
    }
  }

  /// <summary>
  /// Copies the four values, so boosters applied to the copy leave the source unchanged.
  /// </summary>
  public RaceCombos Clone()
  {
    return new RaceCombos()
    {
      fuelBonus = this.fuelBonus,
      goldBonus = this.goldBonus,
      healthBonus = this.healthBonus,
      pointsBonus = this.pointsBonus,
    };
  }
}
