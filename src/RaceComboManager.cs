/*
 * Wires booster buttons to rewarded videos, and when a race starts, applies each enabled booster
 * to the shared Race.raceCombos. A booster turns on only after a video reports Finished. Click
 * handlers are added in Start and removed in OnDestroy.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class RaceComboManager : MonoBehaviour
{
  public SelectBooster[] boosters;

  public void Start()
  {
    foreach (var booster in boosters)
    {
      booster.OnClicked += BoosterClicked;
    }
  }

  void OnDestroy()
  {
    foreach (var booster in boosters)
    {
      booster.OnClicked -= BoosterClicked;
    }
  }

  /// <summary>
  /// Вызывается из кнопки "начать гонку"
  /// </summary>
  public void InitBoughtCombos()
  {
    foreach (var booster in boosters)
    {
      if (booster.State)
      {
        GameAnalyticsEvents.BoughtBooster(booster.type);
        // Each enabled booster doubles its combo field through Multiply's default factor.
        Race.raceCombos.Multiply(booster.type);
      }
    }
  }

  private void BoosterClicked(SelectBooster booster)
  {
    VideoManager.ShowVideo((result) =>
    {
      if (result==ShowResult.Finished)
        booster.State = true;

    });
  }



}
