/*
 * On click, applies the selected boosters, starts a race and loads the last scene; boosters come
 * first because Race reads raceCombos when it is built.
 */
using UnityEngine;

public class SimpleStartRaceButton : MonoBehaviour {
  public RaceComboManager raceComboManager;
  void OnClick()
  {
    if (raceComboManager != null)
      raceComboManager.InitBoughtCombos();
    DataModel.RaceManager.StartRace();
    Loading.LoadLast();
  }
}
